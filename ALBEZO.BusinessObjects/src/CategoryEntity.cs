/*
 * Holds a category's ID, project ID and name with change-tracking flags. A category built without
 * a backing entity starts out new and dirty, and each setter marks it dirty only when the value
 * actually changes.
 */
namespace ALBEZO.BusinessObjects {
    /// <summary>
    /// Category entity.
    /// </summary>
	public class CategoryEntity	{
        /// <summary>
        /// Constructor of Category Entity
        /// </summary>
		public CategoryEntity(int categoryID, int projectID, string name, object entity) {
			_categoryID = categoryID;
			_projectID = projectID;
			_name = name;
			// A null entity means the category has no stored counterpart yet. Otherwise both flags
			// stay false and the given object is kept.
			if (entity == null) {
				_isDirty = true;
				_isNew = true;
			} else
				_entity = entity;
		}

		public int categoryId {
			get { return _categoryID; }
			set {
				if(_categoryID != value)
					_isDirty = true;
				_categoryID = value;
			}
		}

		public int projectId {
			get { return _projectID; }
			set {
				if(_projectID != value)
					_isDirty = true;
				_projectID = value;
			}
		}

		public string name {
			get { return _name; }
			set {
				// String != compares contents, so assigning an equal string leaves the category
				// clean.
				if(_name != value)
					_isDirty = true;
				_name = value;
			}
		}

		public bool isNew {
			get { return _isNew;	}
			set {	_isNew = value;	}
		}

		public bool isDirty {
			get { return _isDirty;	}
		}

		public object entity {
			get { return _entity; }
		}

		private int _categoryID;
		private int _projectID;
		private string _name;
		private bool _isNew;
		private bool _isDirty = false;
		private object _entity = null;
	}
}
