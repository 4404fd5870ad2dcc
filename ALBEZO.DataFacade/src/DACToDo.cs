using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACToDo : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.ToDoCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.ToDo";

        public override string PKName => "ToDoID";

        public override string TableName => "TT_ToDo";

        public override Type DomainObjectType => typeof(ToDo);
    }
}
