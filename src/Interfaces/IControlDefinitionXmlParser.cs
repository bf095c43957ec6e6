/*
 * Builds a display tree from a control definition data file.
 */
using System.Xml;

namespace CD_Compare.Interfaces
{
	public interface IControlDefinitionXmlParser
	{
		void ParseXml(XmlNode xmlNode, IDisplayItem item);
	}
}
