/*
 * Contract exposing a name, an untyped image object, and a parameterless Process action.
 */
namespace ALBEZO
{
    public interface IPlugin
    {
        string Name
        {
            get;
        }

        object Image
        {
            get;
        }

        void Process();
    }
}
