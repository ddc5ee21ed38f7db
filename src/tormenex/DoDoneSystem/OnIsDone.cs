namespace tormenex.DoDoneSystem
{
    /// <summary>
    /// Called by DoDoneJob with the job that has just finished.
    /// </summary>
    public delegate void OnIsDone(DoDoneJob doneJob);
}
