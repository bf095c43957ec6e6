namespace CD_Compare.Resources.Strings
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public class Strings
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Strings()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("CD_Compare.Resources.Strings.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		public static string CtrlDefinition
		{
			get
			{
				return ResourceManager.GetString("CtrlDefinition", resourceCulture);
			}
		}

		public static string CtrlTypeLathe
		{
			get
			{
				return ResourceManager.GetString("CtrlTypeLathe", resourceCulture);
			}
		}

		public static string CtrlTypeMill
		{
			get
			{
				return ResourceManager.GetString("CtrlTypeMill", resourceCulture);
			}
		}

		public static string CtrlTypeRouter
		{
			get
			{
				return ResourceManager.GetString("CtrlTypeRouter", resourceCulture);
			}
		}

		public static string CtrlTypeWire
		{
			get
			{
				return ResourceManager.GetString("CtrlTypeWire", resourceCulture);
			}
		}

		public static string DefaultSetting
		{
			get
			{
				return ResourceManager.GetString("DefaultSetting", resourceCulture);
			}
		}

		public static string DescriptionToolTip
		{
			get
			{
				return ResourceManager.GetString("DescriptionToolTip", resourceCulture);
			}
		}

		public static string ErrorCreatingXmlFile
		{
			get
			{
				return ResourceManager.GetString("ErrorCreatingXmlFile", resourceCulture);
			}
		}

		public static string ErrorLoadingListView
		{
			get
			{
				return ResourceManager.GetString("ErrorLoadingListView", resourceCulture);
			}
		}

		public static string ErrorTitle
		{
			get
			{
				return ResourceManager.GetString("ErrorTitle", resourceCulture);
			}
		}

		public static string FileNameToolTip
		{
			get
			{
				return ResourceManager.GetString("FileNameToolTip", resourceCulture);
			}
		}

		public static string FileOpenError
		{
			get
			{
				return ResourceManager.GetString("FileOpenError", resourceCulture);
			}
		}

		public static string OpenFileDialogTitle
		{
			get
			{
				return ResourceManager.GetString("OpenFileDialogTitle", resourceCulture);
			}
		}

		public static string PickColorTitle
		{
			get
			{
				return ResourceManager.GetString("PickColorTitle", resourceCulture);
			}
		}
	}
}
