/*
 * View contract: linked to its IViewController and refreshed by property name.
 */
using SolmeTor.Core.Foundation.ViewControllers;

namespace SolmeTor.Core.Foundation.Views
{
    public interface IView
    {
        IViewController ViewController { get; set; }

        void RefreshData(string propertyName);
    }
}
