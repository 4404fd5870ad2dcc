namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
    #region Billing
    /// <summary>
    /// Members take implicit values 0 to 3 in declaration order, so reordering or inserting members
    /// changes any stored numeric values.
    /// </summary>
    public enum BillingMethodTypes
    {
        TaskRate,               //tasks assigned to the project have hourly rates
        FlatRate,               //project will be billed at one project rate
        ProjectRate,            //everyone working on project billed at Hourly Rate for project
        StaffRate,              //project will be billed by using staff member's hourly rates
    }    
    #endregion
   
}
