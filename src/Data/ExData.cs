/// <summary>
/// Task and daily figures, saved under the key "ex".
/// </summary>
[System.Serializable]
public class ExData
{
    // Free gold-level entries left today.
    public int goldEntrance;
    // Id of the current single task (1-based); past the single table the tasks are random.
    public int taskProgress;
    public int taskDoneCnt;
    // Progress counted during a run, not saved until the run ends.
    int memoryTaskCnt;

    public void AddTaskCnt()
    {
        taskDoneCnt++;
        UserData.Instance.RefreshBase();
    }

    public void AddMemoryTaskCnt()
    {
        memoryTaskCnt++;
    }

    // The run's end adds what the run counted to the task.
    public void CommitMemoryTaskCnt()
    {
        taskDoneCnt += memoryTaskCnt;
        memoryTaskCnt = 0;
        UserData.Instance.RefreshBase();
    }
}
