/*
 * View controller contract: themeable, focusable and retainable, hosted by an IFlowController,
 * exposing an untyped View and four callbacks around showing and hiding it.
 */
using SolmeTor.Core.Foundation.FlowControllers;
using SolmeTor.Core.Foundation.Themes;

namespace SolmeTor.Core.Foundation.ViewControllers
{
    public interface IViewController : IThemeable, IFocusable, IRetainable
    {
        IFlowController FlowController { get; set; }

        object View { get; }

        void ViewWillShow();
        void ViewDidShow();
        void ViewWillHide();
        void ViewDidHide();
    }
}
