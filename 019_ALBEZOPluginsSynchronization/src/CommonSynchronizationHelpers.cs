using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization
{
}
