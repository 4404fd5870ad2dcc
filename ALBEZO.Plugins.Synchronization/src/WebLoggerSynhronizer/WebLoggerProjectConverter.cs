/*
 * Maps a web logger project onto an ALBEZO project by copying only its name. The constructor that
 * takes an existing project works on a clone, so the original stays untouched and its other fields
 * carry over.
 */
using System;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    class WebLoggerProjectConverter : IEntityConverter<Project,BusinessLogic.Entities.Project>
    {
        private BusinessLogic.Entities.Project _albezoPrj;

        public WebLoggerProjectConverter()
        {
            _albezoPrj = new BusinessLogic.Entities.Project();
        }

        public WebLoggerProjectConverter(BusinessLogic.Entities.Project albezoExistingPrj)
        {
            _albezoPrj = (BusinessLogic.Entities.Project)albezoExistingPrj.Clone();
        }

        /// <summary>
        /// Each call fills and returns the same held instance, so a second conversion overwrites
        /// the first.
        /// </summary>
        public ALBEZO.BusinessLogic.Entities.Project Convert(Project fromObject)
        {
            _albezoPrj.Name = fromObject.InnertProject.Project.Name;
            return _albezoPrj;
        }
    }
}
