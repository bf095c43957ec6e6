namespace CD_Compare.Resources
{
	public class Constants
	{
		public const string CDCompareConfigFileName = "CD_Compare\\CD_Compare.config";

		public const string ControlDataFileName = "Control_Data_{0}.xml";

		public const string ControlPostTextFileName = "Control_Data_{0}_TEXT.xml";

		public const string FileFilterControlDefinition = "{0}|*.MCAM-CONTROL";

		public const string FileFilterLathe = "{0}|*.MCAM-LMD";

		public const string FileFilterMill = "{0}|*.MCAM-MMD";

		public const string FileFilterRouter = "{0}|*.MCAM-RMD";

		public const string FileFilterWire = "{0}|*.MCAM-WMD";

		public const string Html5HelpFileName = "MCCHooks.chm";

		public const string Left = "Left";

		public const string Right = "Right";

		public const string MachineControlFileExtension = "MCAM-CONTROL";

		public const string MachineListFileName = "CD_List.xml";

		public const string MiscIntRealValueTopic = "Misc.Integer/Real Values (Topic)";

		public const string None = "NONE";

		public const string HelpFolder = "HELP";

		public const string DocumentTag = "#document";

		public const string ControlDefinitionTag = "Control_Definition";

		public const string XmlTag = "xml";

		public const string DataSetTag = "_data_set_";

		public const string TopicNameTag = "_topic_name_";

		public const string NameTag = "_name_";

		public const string DataTag = "_data_";

		public const string TopicTag = "_topic_";

		public const string SubTopicTag = "_subtopic_";

		public const string ItemTag = "_item_";

		public const string CtrlTypeMillTurn = "Mill/Turn";

		public const string CtrlTypeUnknown = "Unknown";
	}
}
