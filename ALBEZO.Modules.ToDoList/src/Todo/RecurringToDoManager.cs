/*
 * Keeps one shared manager, created on first read of Instance, which exposes a list of
 * IRecurringTodo items; the list property calls Load only while its backing field is null.
 */
using System.Collections.Generic;

using Solvetix.Core;


namespace ALBEZO.Modules.Todo {
    public class RecurringToDoManager {
        #region Fields
     
        
        /// <summary>
        /// Backing list for ReccuringToDoCollection; it is null until it is assigned.
        /// </summary>
        private List<IRecurringTodo> _recurringToDoCollection = null;
        #endregion Fields
        #region C-Tor
        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private RecurringToDoManager() { }
        #endregion C-Tor
        #region Static Properties
        /// <summary>
        /// Creates the manager on first access and returns that same object on every later read.
        /// </summary>
        public static RecurringToDoManager Instance {
            get {
                 if (_instance == null) _instance = new RecurringToDoManager();
                 return _instance;
            }
        }

        public List<IRecurringTodo> ReccuringToDoCollection {
            get {
                // The field is checked before each read, so Load runs again for as long as the
                // field is null.
                if (_recurringToDoCollection==null) {
                    _recurringToDoCollection = Load();
                }
                return _recurringToDoCollection;
            }
        }
        

       #endregion Static Properties
        #region Methods
       /// <summary>
       /// Returns the backing field as it stands, which may be null.
       /// </summary>
       public List<IRecurringTodo> Load() {
            return _recurringToDoCollection;
        }
        
        public void Generate() {
        }
        
        private void GenerateToDo(IRecurringTodo recurring) {
        }
        
        #endregion Methods
        #region Fields
        /// <summary>
        /// The shared manager, set by the Instance getter.
        /// </summary>
        private static RecurringToDoManager _instance = null;
        #endregion Fields
    }
}
