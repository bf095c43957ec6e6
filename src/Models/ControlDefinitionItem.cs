/*
 * Read-only row data for one control definition: machine type, post processor text and enabled
 * flag.
 */
using System;
using CD_Compare.Resources.Strings;

namespace CD_Compare.Models
{
	public class ControlDefinitionItem
	{
		public ControlDefinitionItem(MachineType type, string? postProcessor, bool isEnabled)
		{
			Type = type;
			// Any post processor name containing NONE, for example "NONE", is shown as the
			// localized default-setting text.
			PostProcessor = postProcessor?.Contains(Resources.Constants.None) == true ? Strings.DefaultSetting : postProcessor;
			IsEnabled = isEnabled;
		}

		public MachineType Type { get; }

		public string? PostProcessor { get; }

		public bool IsEnabled { get; }
	}
}
