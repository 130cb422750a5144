/*
 * View controller that is told by property name when its view state changes.
 */
namespace SolmeTor.Core.Foundation.ViewControllers
{
    public interface IViewControllerGeneric : IViewController
    {
        void ViewStateChanged(string propertyName);
    }
}
