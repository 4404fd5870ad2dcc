/*
 * Generic contract for a view that shows and exposes a model of type T.
 */
namespace ALBEZO.Modules.Timesheet
{
    interface IView<T>
    {
        void UpdateView(T model);
        void UpdateViewCaption();
        T Model { get; }
    }
}
