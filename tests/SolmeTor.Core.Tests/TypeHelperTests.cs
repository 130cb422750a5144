/*
 * Pins down the reflection, casting, flag, collection, number, dispose-state and RemoteStatus-text
 * helpers. The type checks run over a small exception hierarchy, so the most-derived order is easy
 * to follow. ConsoleErrorService serves as a real class whose Dispose is supplied by a base class
 * and whose LogError it supplies itself. The RemoteStatus theories check the text mapping in both
 * directions, with null and unknown text falling back to Disconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Helpers;
using SolmeTor.Core.Services;
using SolmeTor.Notification;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class TypeHelperTests
    {
        [Fact]
        public void TypeExtensionFindsDefaultsAndTheMostDerivedType()
        {
            // GetDefault gives zero for a value type and null for a reference type.
            Assert.Equal(0, typeof(int).GetDefault());
            Assert.Null(typeof(string).GetDefault());
            Assert.True(typeof(ArgumentException).DoesInheritFrom(typeof(Exception)));
            Assert.False(typeof(Exception).DoesInheritFrom(typeof(ArgumentException)));
            // The object form checks the value's runtime type, here string against IComparable; a
            // null value is never said to inherit.
            Assert.True("text".DoesInheritFrom(typeof(IComparable)));
            Assert.False(((object)null).DoesInheritFrom(typeof(object)));

            var types = new[] { typeof(Exception), typeof(ArgumentNullException), typeof(object), typeof(ArgumentException) };
            // The most derived type in a single chain wins: ArgumentNullException derives from
            // ArgumentException, which derives from Exception.
            Assert.Equal(typeof(ArgumentNullException), types.TopMostType());
            // Ordering puts the most derived type first and object last.
            Assert.Equal(new[] { typeof(ArgumentNullException), typeof(ArgumentException), typeof(Exception), typeof(object) }, types.OrderByTopMostType());
            // Types that do not lie on one chain, such as string and Exception, have no single
            // topmost type and throw; a null list gives null.
            Assert.Throws<ArgumentException>(() => new[] { typeof(string), typeof(Exception) }.TopMostType());
            Assert.Null(((IEnumerable<Type>)null).TopMostType());
        }

        [Fact]
        public void FindTopImplementingTypeNeedsAnImplementedInterface()
        {
            // The result is the type in the hierarchy that supplies the named interface method.
            // Dispose comes from AbstractDisposableObject, while LogError comes from
            // ConsoleErrorService itself.
            Assert.Equal(typeof(AbstractDisposableObject), typeof(ConsoleErrorService).FindTopImplementingType<IDisposable>("Dispose"));
            Assert.Equal(typeof(ConsoleErrorService), typeof(ConsoleErrorService).FindTopImplementingType<IErrorService>("LogError"));
            // A null type gives null instead of throwing.
            Assert.Null(((Type)null).FindTopImplementingType<IDisposable>("Dispose"));
            // A type that does not implement the interface, or a type argument that is not an
            // interface, is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => typeof(string).FindTopImplementingType<IDisposable>("Dispose"));
            Assert.Throws<ArgumentException>(() => typeof(string).FindTopImplementingType<object>("ToString"));
        }

        [Fact]
        public void SafeCastAndTryCastConvertOrFallBack()
        {
            // SafeCast parses the text to the target type. When parsing fails it returns the
            // type's default, or the given fallback, here 5 for "twelve".
            Assert.Equal(12, "12".SafeCast<int>());
            Assert.Equal(5, "twelve".SafeCast(5));
            int value;
            Assert.True("7".TryCast(out value));
            Assert.Equal(7, value);
            // On failure TryCast returns false and resets the out value to the type's default, so
            // the earlier 7 becomes 0.
            Assert.False("seven".TryCast(out value));
            Assert.Equal(0, value);
        }

        [Fact]
        public void FlagsAreAddedAndRemoved()
        {
            var type = NotificationType.Toast;
            // The ref forms change the variable in place: Toast plus Log, then minus Toast, leaves
            // Log.
            FlagUtil.AddFlag(ref type, NotificationType.Log);
            Assert.Equal(NotificationType.Toast | NotificationType.Log, type);
            FlagUtil.RemoveFlag(ref type, NotificationType.Toast);
            Assert.Equal(NotificationType.Log, type);
            long notAnEnum = 1;
            // A long is not an enum, so even the ref form refuses it.
            Assert.Throws<ArgumentException>(() => FlagUtil.AddFlag(ref notAnEnum, 2L));

            // The extension forms return a new value instead of changing the receiver.
            Assert.Equal(NotificationType.PopUp | NotificationType.Log, NotificationType.PopUp.AddFlag(NotificationType.Log));
            Assert.Equal(NotificationType.PopUp, (NotificationType.PopUp | NotificationType.Log).RemoveFlag(NotificationType.Log));
            // A long flag passed against an enum value is also refused.
            Assert.Throws<ArgumentException>(() => NotificationType.PopUp.AddFlag(2L));
        }

        [Fact]
        public void CollectionsAndNumbersHelpers()
        {
            // Values come back in declared order, and DateFormat is expected to have exactly these
            // two.
            Assert.Equal(new[] { DateFormat.YearMonthDay, DateFormat.MonthDayYear }, EnumUtil.GetValues<DateFormat>().ToArray());

            var array = new[] { 1, 2, 3, 4 };
            // With one argument, SubArray takes from that index to the end; with two, it takes a
            // start and a length, so SubArray(1, 2) gives 2 and 3.
            Assert.Equal(new[] { 3, 4 }, array.SubArray(2));
            Assert.Equal(new[] { 2, 3 }, array.SubArray(1, 2));
            // IndexOf returns the zero-based position, or -1 when the value is absent.
            Assert.Equal(2, array.IndexOf(3));
            Assert.Equal(-1, array.IndexOf(9));

            var list = new List<int> { 1, 2 };
            // Copy gives a new list with equal items.
            var copy = list.Copy();
            Assert.NotSame(list, copy);
            Assert.Equal(list, copy);

            // WrapRange folds a value into the range by the range's width: 370 in 0..360 becomes
            // 10, and -10 becomes 350.
            Assert.Equal(10, 370.WrapRange(0, 360));
            Assert.Equal(350, (-10).WrapRange(0, 360));
            // Doubles wrap the same way: 7.5 in 0..5 becomes 2.5, and 190 in -180..180 becomes
            // -170.
            Assert.Equal(2.5, 7.5.WrapRange(0, 5));
            Assert.Equal(-170.0, 190.0.WrapRange(-180, 180));

            // A year here counts as longer than 365 days: 731 days make two years, but 730 days
            // still count as one.
            Assert.Equal(2, TimeSpan.FromDays(731).Years());
            Assert.Equal(1, TimeSpan.FromDays(730).Years());
        }

        [Fact]
        public void DisposedObjectsSayTheyAre()
        {
            var service = new ConsoleErrorService();
            // The service is accessible until it is disposed; afterwards IsDisposed is true and it
            // is no longer accessible.
            Assert.True(service.IsDisposableAccessable());
            service.Dispose();
            Assert.True(service.IsDisposed());
            Assert.False(service.IsDisposableAccessable());
            // A second Dispose must not throw, and it leaves the state at Disposed.
            service.Dispose();
            Assert.Equal(DisposableState.Disposed, service.DisposeState);
        }

        /// <summary>
        /// Each status maps to display text and back; the text for PendingReconnection has a space
        /// between the words.
        /// </summary>
        [Theory]
        [InlineData(RemoteStatus.PendingReconnection, "Pending Reconnection")]
        [InlineData(RemoteStatus.Connected, "Connected")]
        [InlineData(RemoteStatus.Connecting, "Connecting")]
        public void RemoteStatusHasTextBothWays(RemoteStatus status, string text)
        {
            Assert.Equal(text, status.ToStringValue());
            Assert.Equal(status, RemoteStatusExtension.FromStringValue(text));
        }

        /// <summary>
        /// Null and unknown text both fall back to Disconnected rather than throwing.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("Lost")]
        public void UnknownRemoteStatusTextIsDisconnected(string text)
        {
            Assert.Equal(RemoteStatus.Disconnected, RemoteStatusExtension.FromStringValue(text));
        }
    }
}
