using System;
using System.Reflection;
using Solvetix.Core.Attributes;

namespace Solvetix.Core.Mapping
{
    /// <summary>
    /// AllowMultiple lets one class declare several references, one attribute per reference.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,
           AllowMultiple=true
        )]
    /// <summary>
    /// Класс — атрибут, используемый для привязки класса 
    /// — представления PersistentObject в объектной модели
    /// к таблице в реляционной модели.
    /// 
    /// Используется вместе с классом — атрибутом TableMapping.
    /// 
    /// 
    /// </summary>
    public class ReferenceDescription : System.Attribute, ICloneable
    {

        #region Properties

        public string DataCommandName
        {
            get { return _DataCommandName; }
        }

        public string GetParamsDelegateName
        {
            get { return _GetParamsDelegateName; }
        }

        /// <summary>
        /// These delegates are declared only as shapes. Nothing in this class invokes
        /// GetCommandParametersDelegate.
        /// </summary>
        public delegate object[] GetCommandParametersDelegate(string commandName);
        public delegate object GetForeignKeyValueDelegate(string propName);

private string _GetParamsDelegateName = string.Empty;

        /// <summary>
        /// ForeignKeyValue needs this set first; while it is null, reading ForeignKeyValue throws
        /// NullReferenceException.
        /// </summary>
        public GetForeignKeyValueDelegate GetForeignKey = null;

        public object ForeignKeyValue
        {
            get
            {
                return GetForeignKey(ThisPropertyName);
            }
        }

        private string _TableName = String.Empty;

        public string TableName
        {
            get { return _TableName; }
        }

        private string _ForeignKey = String.Empty;

        public string ForeignKey
        {
            get { return _ForeignKey; }
        }

        private string _ThisPropertyName = String.Empty;

        public string ThisPropertyName
        {
            get { return _ThisPropertyName; }
        }

        /// <summary>
        /// Тип ссылки
        /// 
        /// </summary>
        private Type _ReferenceType;

        public Type ReferenceType
        {
            get { return _ReferenceType; }
        }

        /// <summary>
        /// Имя свойства на связанном объекте, который служит объектной моделью для таблицы <code>TableName</code>
        /// </summary>
        private string _Name;

        public string Name
        {
            get { return _Name; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A null loaderType falls back to DefaultReferenceLoader, so LoaderType is never null.
        /// </summary>
        public ReferenceDescription(string tableName, string foreignKey, string thisPropName, 
            Type refType, string refName, string commandName, string getParamsDelegateName, Type loaderType)
        {
            _TableName = tableName;
            _ForeignKey = foreignKey;
            _ThisPropertyName = thisPropName;
            _ReferenceType = refType;
            _Name = refName;
            _DataCommandName = commandName;
            if(loaderType != null)_Loader =  loaderType;
            else _Loader = typeof(Data.DefaultReferenceLoader);

            _GetParamsDelegateName = getParamsDelegateName; 
        }

        public ReferenceDescription(string tableName, string foreignKey, string thisPropName, 
            Type refType, string refName, string commandName, string getParamsDelegateName) : 
            this(tableName, foreignKey, thisPropName, refType, refName, commandName, getParamsDelegateName, typeof(Data.DefaultReferenceLoader)) {}
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new attribute from the same constructor arguments. The GetForeignKey delegate
        /// is not copied, so a clone has it null.
        /// </summary>
        public virtual object Clone()
        {
            ReferenceDescription rd = new ReferenceDescription(TableName,
                ForeignKey,
                ThisPropertyName,
                ReferenceType,
                Name,
                DataCommandName,
                _GetParamsDelegateName,
                LoaderType);
            return rd;
        }

        #endregion

        /// <summary>
        /// Deterines type of loader class
        /// </summary>
        public System.Type LoaderType
        {
            get { return _Loader; }
        }

        /// <summary>
        /// Looks the method up by name among public and non-public instance methods on the runtime
        /// type. If it is missing, SolvetixException is thrown instead of returning null. An
        /// overloaded name makes GetMethod throw AmbiguousMatchException.
        /// </summary>
        public MethodInfo GetGetParametersMethod(PersistentObjectBase obj)
        {
            MethodInfo retval = obj.GetType().GetMethod(GetParamsDelegateName, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
            if (retval == null)
                throw new SolvetixException("Cannot find " + GetParamsDelegateName + " on " + obj.GetType().FullName);
            return retval;
        }

        /// <summary>
        /// Содержит тип загрузчика
        /// </summary>
        private Type _Loader;
      
        /// <summary>
        /// Содержит имя DataCommand, используемой для загрузки значения внешнего ключа
        /// </summary>
        private string _DataCommandName;
      
    }

    /// <summary>
    /// A reference loaded by a data command rather than by key columns. Table, key and property
    /// names are all empty, and the loader is always DataCommandLoader.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataCommandReference : ReferenceDescription
    {
        public DataCommandReference(Type refType, string refName, string commandName, string getParamsDelegateName) :
            base("", "", "", refType, refName, commandName, getParamsDelegateName, typeof(Data.DataCommandLoader)) {}

        /// <summary>
        /// The override is needed because the base Clone would produce a plain ReferenceDescription
        /// and lose the subclass type.
        /// </summary>
        public override object Clone()
        {
            DataCommandReference dcr = new DataCommandReference(ReferenceType,
                Name,
                DataCommandName,
                GetParamsDelegateName);
            return dcr;
        }
    }
}
