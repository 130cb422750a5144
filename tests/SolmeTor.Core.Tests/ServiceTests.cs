/*
 * Checks the static ServiceLocator and the instance-based HandlerService. Because ServiceLocator's
 * registrations are static, they persist from test to test, so each test uses its own interface.
 * IClock must still be unregistered when the first test starts, or its opening asserts fail.
 */
using SolmeTor.Core.Services;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class ServiceTests
    {
        public interface IClock { }
        public interface IUnregistered { }
        public interface IHandler { }
        public class Clock : IClock { }
        public class Handler : IHandler { }

        [Fact]
        public void ServiceLocatorResolvesWhatIsRegistered()
        {
            Assert.False(ServiceLocator.IsRegistered<IClock>());
            Assert.Null(ServiceLocator.Resolve<IClock>());

            var clock = new Clock();
            ServiceLocator.RegisterService<IClock>(clock);
            Assert.True(ServiceLocator.IsRegistered<IClock>());
            Assert.Same(clock, ServiceLocator.Resolve<IClock>());
            Assert.Same(clock, ServiceLocator.ResolveRequired<IClock>());

            // Registering by implementation type replaces the earlier instance. The object it
            // creates is reused, so repeated resolves return the same one.
            ServiceLocator.RegisterService<IClock, Clock>();
            Assert.NotSame(clock, ServiceLocator.Resolve<IClock>());
            Assert.Same(ServiceLocator.Resolve<IClock>(), ServiceLocator.Resolve<IClock>());
        }

        [Fact]
        public void ResolveRequiredThrowsWhenNothingIsRegistered()
        {
            var error = Assert.Throws<ServiceResolutionException>(() => ServiceLocator.ResolveRequired<IUnregistered>());
            // The exception message names the missing type by its full name.
            Assert.Contains(typeof(IUnregistered).FullName, error.Message);
        }

        [Fact]
        public void HandlerServiceGivesANewHandlerPerResolve()
        {
            var handlers = new HandlerService();
            Assert.False(handlers.HasHandlerRegistered<IHandler>());
            Assert.Null(handlers.ResolveHandler<IHandler>());

            handlers.RegisterHandler<IHandler, Handler>();

            Assert.True(handlers.HasHandlerRegistered<IHandler>());
            var first = handlers.ResolveHandler<IHandler>();
            Assert.IsType<Handler>(first);
            // Unlike ServiceLocator's type registration, each ResolveHandler call creates a new
            // handler.
            Assert.NotSame(first, handlers.ResolveHandler<IHandler>());
        }
    }
}
