/*
 * Delegate signature for handlers receiving TimeSelectedChangedRoutedEventArgs and the sending
 * object.
 */
namespace RenmeVio.ALBEZO.Timer.Controls
{
    public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}
