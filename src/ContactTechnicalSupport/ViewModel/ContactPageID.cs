namespace ContactTechnicalSupport.ViewModel
{
    /// <summary>
    /// The pages and steps that MainWindowVM.Next goes to.
    /// </summary>
    public enum ContactPageID
    {
        NONE,
        STEP_1,
        STEP_2,
        STEP_3,
        EXCEPTION,
        OUTSIDE_WORKING_HOURS,
        END
    }
}
