/*
 * Property change notification in which CallerMemberName fills in the property name when the
 * caller leaves it out.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeTor.Core.Models
{
    public interface INotifyModelChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = null);
    }
}
