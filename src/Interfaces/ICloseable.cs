/*
 * A view model that can close its window: the window adds its Close method to the delegate.
 */
using System;

namespace CD_Compare.Interfaces
{
	public interface ICloseable
	{
		Action Close { get; set; }
	}
}
