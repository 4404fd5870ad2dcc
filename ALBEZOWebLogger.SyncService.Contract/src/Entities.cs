using System;

namespace ALBEZOWebLogger.SyncService.Contract
{
    /// <summary>
    /// The payloads of the change types: the fields the service keeps for each entity kind.
    /// References between them go by row id.
    /// </summary>
    public class User
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
    }

    public class Customer
    {
        public string Name { get; set; }
    }

    public class Project
    {
        public string Name { get; set; }
        public Guid CustomerId { get; set; }
    }

    public class Task
    {
        public string Name { get; set; }
        public Guid ProjectId { get; set; }
    }

    public class TimeLog
    {
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public int Duration { get; set; }
        public bool IsApproved { get; set; }
        public bool IsBillable { get; set; }
        public Guid UserId { get; set; }
        public Guid TaskId { get; set; }
    }
}
