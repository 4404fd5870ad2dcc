/*
 * Holds a status's ID, project ID, name, number and type in plain unchecked properties. It also
 * carries the same new, dirty and entity members as the category entity.
 */
using System;

namespace ALBEZO.BusinessObjects
{
    public class StatusesEntity
    {
        private int _statusID;
        private int _projectID;
        private string _statusName;
        private int _number;
        private string _statusType;
        private bool _isNew;

        private bool _isDirty = false;
        private Object _entity = null;

        public int StatusID
        {
            get { return _statusID; }
            // These setters store values without comparing them, so changing a status property
            // here never sets _isDirty.
            set { _statusID = value; }
        }
        public int ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }
        public string StatusName
        {
            get { return _statusName; }
            set { _statusName = value; }
        }
        public int Nubmer
        {
            get { return _number; }
            set { _number = value; }
        }
        public string StatusType
        {
            get { return _statusType; }
            set { _statusType = value; }
        }
        /// <summary>
        /// isNew is the only flag with a public setter, so callers decide when a status counts as
        /// new.
        /// </summary>
        public bool isNew
        {
            get { return _isNew;}
            set { _isNew = value;}
        }
        public bool isDirty
        {
            get { return _isDirty; }
        }
        public object entity
        {
            get { return _entity; }
        }
    }
}
