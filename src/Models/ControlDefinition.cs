/*
 * Represents one side of a comparison. It holds the loaded XML document, the root of the display
 * tree and the temporary data file paths derived from its side. Only ControlFile, CD_Type,
 * PostProcessor and Loaded are marked for XML serialization. Reset clears the loaded state.
 * Dispose deletes the temporary files, and failures during deletion are ignored.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CD_Compare.Interfaces;
using CD_Compare.Resources.Strings;

namespace CD_Compare.Models
{
	public class ControlDefinition : IDisposable
	{
		[XmlIgnore]
		public static string MachineListFileName { get; } = Path.Combine(Path.GetTempPath(), Resources.Constants.MachineListFileName);

		[XmlIgnore]
		public static string MachineListExtension { get; } = Resources.Constants.MachineControlFileExtension;

		private bool disposed = false;

		public ControlDefinition(ControlDefinitionSide side, IDisplayItem rootObject)
		{
			Side = side;
			XmlDocument = new XmlDocument();
			RootObject = rootObject;
			DiffMode = DiffingMode.ControlDefinition;
			Type = MachineType.Unknown;
			// Side Left gives %TEMP%\Control_Data_Left.xml and %TEMP%\Control_Data_Left_TEXT.xml;
			// any other side uses Right.
			var suffix = (Side == ControlDefinitionSide.Left) ? Resources.Constants.Left : Resources.Constants.Right;
			DataFileName = Path.Combine(Path.GetTempPath(), string.Format(Resources.Constants.ControlDataFileName, suffix));
			PostTextDataFileName = Path.Combine(Path.GetTempPath(), string.Format(Resources.Constants.ControlPostTextFileName, suffix));
		}

		/// <summary>
		/// Finalization calls Dispose(false), which only marks the object disposed and never
		/// deletes files.
		/// </summary>
		~ControlDefinition()
		{
			Dispose(false);
		}

		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		[XmlIgnore]
		public DiffingMode DiffMode { get; set; }

		[XmlIgnore]
		public ControlDefinitionSide Side { get; set; }

		[XmlIgnore]
		public XmlDocument XmlDocument { get; set; }

		[XmlIgnore]
		public IDisplayItem RootObject { get; set; }

		[XmlIgnore]
		public string PostTextDataFileName { get; }

		[XmlIgnore]
		public string DataFileName { get; }

		[XmlElement(ElementName = "ControlFile")]
		public string? ControlFileName { get; set; }

		[XmlElement(ElementName = "CD_Type")]
		public string TypeName
		{
			get
			{
				return Type switch
				{
					MachineType.Mill => Strings.CtrlTypeMill,
					MachineType.Router => Strings.CtrlTypeRouter,
					MachineType.Lathe => Strings.CtrlTypeLathe,
					MachineType.Wire => Strings.CtrlTypeWire,
					MachineType.Mill_Turn => Resources.Constants.CtrlTypeMillTurn,
					_ => Resources.Constants.CtrlTypeUnknown,
				};
			}
		}

		[XmlIgnore]
		public MachineType Type { get; set; }

		[XmlElement(ElementName = "PostProcessor")]
		public string? PstName { get; set; }

		[XmlElement(ElementName = "Loaded")]
		public bool IsLoaded { get; set; }

		#region IDisposable Member

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Replaces the XML document and resets the tree. The temporary file paths stay the same.
		/// </summary>
		public void Reset()
		{
			XmlDocument = new XmlDocument();
			IsLoaded = false;
			RootObject.Reset();
		}

		/// <summary>
		/// Applies ClearState to the node and recursively to every descendant. A null node or a
		/// null child list ends that branch.
		/// </summary>
		public void ClearTreeState(IDisplayItem node, bool setColors, bool resetSelected, bool resetExpanded,
			bool resetDifferent)
		{
			if (node is null)
			{
				return;
			}

			node.ClearState(setColors, resetSelected, resetExpanded, resetDifferent);
			if (node.Children is null)
			{
				return;
			}

			foreach (var child in node.Children)
			{
				ClearTreeState(child, setColors, resetSelected, resetExpanded, resetDifferent);
			}
		}

		// Protected implementation of Dispose pattern.
		protected void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				try
				{
					if (!string.IsNullOrEmpty(MachineListFileName))
					{
						File.Delete(MachineListFileName);
					}

					if (!string.IsNullOrEmpty(DataFileName))
					{
						File.Delete(DataFileName);
					}

					if (!string.IsNullOrEmpty(PostTextDataFileName))
					{
						File.Delete(PostTextDataFileName);
					}
				}
				catch
				{
					// ignored
				}
			}

			disposed = true;
		}

		#endregion
	}
}
