/*
 * Typed view model whose ViewController property hides the base one and narrows it to a specific
 * controller type.
 */
using SolmeTor.Core.Foundation.ViewControllers;

namespace SolmeTor.Core.Foundation.ViewModels
{
    public interface IViewModel<TViewController> : IViewModel
       where TViewController : IViewController
    {
        new TViewController ViewController { get; set; }
    }
}
