namespace ALBEZO.Common.GUI
{
    /// <summary>
    /// The images of the customer/project/task trees, in the order of ALBEZOTreeViewImageList:
    /// the E kinds are synchronized with an external project, FTASK a flat-rate task,
    /// PROJECT_TASK a task at the project's rate.
    /// </summary>
    public enum TreeNodeImageIndex
    {
        CUSTOMER,
        ECUSTOMER,
        PROJECT,
        EPROJECT,
        TASK,
        ETASK,
        PROJECT_TASK,
        FTASK,
        EFTASK
    }
}
