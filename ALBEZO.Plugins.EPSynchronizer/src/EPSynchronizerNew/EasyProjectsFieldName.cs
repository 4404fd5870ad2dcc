/*
 * Attribute naming the service field behind a property; BaseEntity prefixes it with the entity
 * name to form row columns, and only tagged properties are mapped.
 */
using System;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class EasyProjectsFieldName : System.Attribute
    {
        public string epFieldName
        {
            get
            {
                return _epFieldName;
            }
        }
        private string _epFieldName = string.Empty;

        public EasyProjectsFieldName(string filedName)
        {
            _epFieldName = filedName;
        }
    }
}
