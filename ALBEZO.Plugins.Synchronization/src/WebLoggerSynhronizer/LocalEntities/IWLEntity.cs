using System;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities
{
    /// <summary>
    /// Representa uma tabela WebLogger que deve ser sincronizada.
    /// </summary>
    interface IWLEntity
    {
        /// <summary>
        /// Identificador da linha.
        /// </summary>
        Guid Id { get; set; }
    }
}
