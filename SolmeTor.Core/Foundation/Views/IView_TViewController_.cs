/*
 * Typed view whose new ViewController property narrows the base controller to TViewController.
 */
using SolmeTor.Core.Foundation.ViewControllers;

namespace SolmeTor.Core.Foundation.Views
{
    public interface IView<TViewController> : IView
        where TViewController : IViewController
    {
        new TViewController ViewController { get; set; }
    }
}
