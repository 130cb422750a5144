/*
 * View controller that owns an IViewModel and is told, by property name, which model property
 * changed.
 */
using SolmeTor.Core.Foundation.ViewModels;

namespace SolmeTor.Core.Foundation.ViewControllers
{
    public interface IViewModelController : IViewController
    {
        IViewModel ViewModel { get; }
        void ViewModelStateChanged(string propertyName);
    }
}
