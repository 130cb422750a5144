/*
 * View model linked back to its IViewController, exposing a View and a refresh call for a single
 * named property.
 */
using SolmeTor.Core.Foundation.ViewControllers;

namespace SolmeTor.Core.Foundation.ViewModels
{
    public interface IViewModel
    {
        IViewController ViewController { get; set; }

        object View { get; }

        void RefreshData(string propertyName);
    }
}
