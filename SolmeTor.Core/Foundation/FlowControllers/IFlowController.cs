using SolmeTor.Core.Foundation.ViewControllers;

namespace SolmeTor.Core.Foundation.FlowControllers
{
    /// <summary>
    /// IViewController s are hosted in IFlowController s.  They need to know their type to handle their routing.
    /// </summary>
    public interface IFlowController : IViewController
    {
        /// <summary>
        /// Signals to the flow controller to push the incoming view controller onto the view stack
        /// </summary>
        /// <param name="controller">View Controller to push</param>
        void PushViewController(IViewController controller);

        /// <summary>
        /// Signals to the flow controller to pop the top view controller off the view stack
        /// </summary>
        void PopViewController();
    }
}
