/*
 * Gives every instance its own Access database. The static constructor configures the Solvetix
 * data layer once per process from an inline XML section. Each instance then points
 * Gateway.ConnectionString at a new .mdb in a unique temp folder, expands it, checks it and fills
 * it with the default data. Dispose puts back the connection string found at construction, so
 * nested instances must be disposed in reverse order.
 */
using System;
using System.IO;
using System.Xml;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Xunit;

namespace ALBEZO.Tests
{
    /// <summary>
    /// A database in a temporary folder, made as the first start makes it: ExpandDB, then the
    /// sample data of DefaultDataService.Fill, with the program's data layer configured.
    /// </summary>
    public abstract class FirstStartDatabase : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "albezo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A field initializer runs before the constructor body replaces the string, so this keeps
        /// the previous database's connection string.
        /// </summary>
        private readonly string _otherConnectionString = Gateway.ConnectionString;

        static FirstStartDatabase()
        {
            XmlDocument section = new XmlDocument();
            section.LoadXml("<SolvetixConfig><Storage mode=\"Access\"/>" +
                            "<DataProvider mode=\"Access\" assembly=\"Solvetix.Core.Data\"/>" +
                            "<EntityAssembly name=\"ALBEZO.BusinessLogic.Entities\"/>" +
                            "<MapperAssembly name=\"ALBEZO.DataFacade\"/></SolvetixConfig>");
            new SolvetixConfigSectionHanlder().Create(null, null, section.DocumentElement);
        }

        protected FirstStartDatabase()
        {
            Gateway.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(_folder, "ALBEZO.mdb");
            ExporterHelper exporter = new ExporterHelper();
            // IsNewInstallation must be true here, since the .mdb does not exist yet in the new
            // folder.
            Assert.True(exporter.IsNewInstallation);
            exporter.ExpandDB();
            Assert.True(exporter.IsDBCorrect());
            DefaultDataService.Fill();
        }

        public void Dispose()
        {
            Gateway.ConnectionString = _otherConnectionString;
            // A recursive delete removes the .mdb together with anything else written into the
            // folder.
            Directory.Delete(_folder, true);
        }
    }
}
