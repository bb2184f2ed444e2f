/*
 * Data kinds: codes 0 to 6 for tables and stored data, then character codes grouped by hundreds.
 */
using UnityEngine;

public enum DataType
{  
    IDENTIFIER = 0, // 数据类型
    BASE = 1, // 角色基础
    ITEM = 2, // 道具基础
    LEVEL = 3, // 关卡
    EXTER = 4, // 玩家数据
    EXTER1 = 5, // 游戏配置项外部存储
    EXTER2 = 6, // 玩家配置项外部存储
    // Character
    CHR_DEFAUT = 100,
    CHR_SHIN_MUSASABI = 101,
    CHR_SHIN_USAGI = 102,
    CHR_SHIN_PENGUIN = 103,
    CHR_SHIN_KAERU = 104,
    CHR_SHIN_ACTION = 105,
    CHR_SHIN_ASTRONAUT = 106,
    /// <summary>
    /// Each character after the first starts a new hundred.
    /// </summary>
    CHR_KAZAMA = 200,
    CHR_NENE = 300,
    CHR_HIMAWARI = 400,
    CHR_BOCHAN = 500,
    CHR_MASAO = 600
}
