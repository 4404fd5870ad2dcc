using System;
using Solvetix.Core.Mapping;

namespace Solvetix.Core.Attributes
{
	/// <summary>
	/// Holds the target table and key pair for a class; at most one per class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ReferenceMapping : System.Attribute
	{
        private string _TableName;
        public string TableName
        {
            get { return _TableName; }
        }

	    private string _ThisKey, _ForeignKey;

        public string ThisKey
        {
            get { return _ThisKey; }
        }
        public string ForeignKey
        {
            get { return _ForeignKey; }
        }

	    /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="tableName">название целевой таблицы</param>
        /// <param name="thisKey">поле или список полей для извлечения значений, которые будут использованы как входные параметры для новой команды</param>
        public ReferenceMapping(string tableName, string thisKey, string foreignKey) :

            base()
        {
            _TableName = tableName;
            _ThisKey = thisKey;
            _ForeignKey = foreignKey;
        }

    }
}
