using System;
using System.Xml;

namespace Telerik.RadSplitterUtils
{
	class Program
	{
		// Validates the XML file named first against the XSD file named second.
		static int Main(string[] args)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(args[0]);
			XmlDocumentValidator validator = new XmlDocumentValidator();
			bool valid = validator.ValidateDocument(xmlDoc, new XmlTextReader(args[1]));
			Console.WriteLine(valid ? "Valid" : validator.LastValidationMessage);
			return valid ? 0 : 1;
		}
	}
}
