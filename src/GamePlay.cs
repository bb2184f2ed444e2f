/*
 * Holds run-wide static state, which ResetRun restores at the start of each run. It also
 * classifies stage objects by ranges of StageObjectType values, so every range check depends on
 * the enum's ordering.
 */
using UnityEngine;

/// <summary>
/// The run's flags and buffs, and the item-type rules read off the StageObjectType ranges.
/// </summary>
public static class GamePlay
{
    public class StageBuff
    {
        public bool buff_hammer, buff_mag, buff_to_coin;
        // Barriers left: the barrier gives one, the triple barrier three; a hit breaks one
        // (buff_barrier = false).
        public int barrier_cnt;

        public bool buff_barrier
        {
            get
            {
                return barrier_cnt > 0;
            }
            set
            {
                // Setting true raises the count to at least one without lowering a triple barrier.
                // Setting false removes one: 3 becomes 2, which still counts as a triple barrier,
                // and a second hit leaves 1, turning buff_barrier3 false.
                barrier_cnt = value ? Mathf.Max(barrier_cnt, 1) : barrier_cnt - 1;
            }
        }

        public bool buff_barrier3
        {
            get
            {
                return barrier_cnt > 1;
            }
            set
            {
                // Setting true gives three barriers; setting false trims the count to at most one,
                // so a single barrier is kept if one was left.
                barrier_cnt = value ? 3 : Mathf.Min(barrier_cnt, 1);
            }
        }
    }

    public static StageBuff stage_buff = new StageBuff();
    public static bool scroll = true;
    public static bool isLevelEnd, interupt_jump, boss_mode, TITLE_STARTED;
    public static BonusCoinPattern bonus_coin_patterns = new BonusCoinPattern();

    public static void ResetRun()
    {
        // A fresh StageBuff clears all buffs and barriers from the previous run; scrolling
        // restarts, and the level-end, jump and boss flags clear.
        stage_buff = new StageBuff();
        scroll = true;
        isLevelEnd = interupt_jump = boss_mode = false;
    }

    static bool InRange(StageObjectType t, StageObjectType a, StageObjectType b)
    {
        return t >= a && t <= b;
    }

    /// <summary>
    /// Both ends are inclusive, so COIN1 and COIN30 are coins themselves.
    /// </summary>
    public static bool isCoinItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.COIN1, StageObjectType.COIN30);
    }

    public static bool isScoreItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.SCORE1_1, StageObjectType.SCORE10_9);
    }

    // Candies are the 1-point tier, sweets the 3 and 5 tiers, cakes SCORE10_3 to SCORE10_5.
    public static bool isCandyItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.SCORE1_1, StageObjectType.SCORE1_10);
    }

    public static bool isSweetItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.SCORE3_1, StageObjectType.SCORE5_10);
    }

    public static bool isCakeItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.SCORE10_3, StageObjectType.SCORE10_5);
    }

    public static bool isLetterItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.LETTERA, StageObjectType.LETTERZ);
    }

    // Enemies are 300-399 (ENEMY9 is 309).
    public static bool isEnemy(StageObjectType t)
    {
        return (int)t >= 300 && (int)t < 400;
    }

    // Ground traps 400-499 and sky traps 700-779.
    public static bool isTrap(StageObjectType t)
    {
        return ((int)t >= 400 && (int)t < 500) || ((int)t >= 700 && (int)t < 780);
    }

    public static bool isSkillItem(StageObjectType t)
    {
        return InRange(t, StageObjectType.RANDOM_ITEM, StageObjectType.ITEM_START_ACTION_2000);
    }

    public static bool isDestroyableItem(StageObjectType t)
    {
        // isRecycleItem widens this set with the skill-item range.
        return isCoinItem(t) || isScoreItem(t) || isLetterItem(t);
    }

    public static bool isRecycleItem(StageObjectType t)
    {
        return isDestroyableItem(t) || isSkillItem(t);
    }

    public static bool CheckNotDestroy(StageObjectType t)
    {
        // MagneticField skips these types even when they are coins or score items.
        return t == StageObjectType.NOTDESTROY || t == StageObjectType.SCORE10_6 || t == StageObjectType.TERMINAL
            || t == StageObjectType.FLAG || t == StageObjectType.TRAP_FLY_TO_SPACE
            || t == StageObjectType.TRAP_FLY_TO_SPACE_BOSS || t == StageObjectType.TUTORIAL_POINT
            || t == StageObjectType.BRIDGE;
    }

    public static bool IsActionMask()
    {
        return GlobalObjects.GameMain.isActionMask();
    }

    public static void StopScroll()
    {
        scroll = false;
    }

    public static void StartScroll()
    {
        scroll = true;
    }
}
