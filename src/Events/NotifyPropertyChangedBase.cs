/*
 * Base class for bindable objects. SetProperty stores a new value and raises PropertyChanged only
 * when the value actually differs from the stored one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CD_Compare.Events
{
	[DataContract(IsReference = true)]
	public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler? PropertyChanged;

		protected bool SetProperty<TValue>(ref TValue currentValue, TValue newValue,
			[CallerMemberName] string? propertyName = null)
		{
			// Comparison uses object.Equals, so an unchanged value returns false without raising
			// an event.
			if (Equals(currentValue, newValue))
			{
				return false;
			}

			currentValue = newValue;
			RaisePropertyChanged(propertyName);
			return true;
		}

		protected virtual void RaisePropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
