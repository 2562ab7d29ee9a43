/*
 * Checks an XmlDocument against an XSD schema and keeps the last error message, where an empty
 * message means the document passed. Call ValidateDocument first, then read LastValidationFailed
 * or LastValidationMessage.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Telerik.RadSplitterUtils
{
	internal class XmlDocumentValidator
	{
		#region Members
		protected string validationMessage = string.Empty;
		#endregion

		#region Constructors
		internal XmlDocumentValidator()
		{
		}
		#endregion

		#region Methods

		internal bool ValidateDocument(XmlDocument xmlDoc, XmlTextReader xsdDoc)
		{
			// Reset first, so an error left over from an earlier call cannot make this run fail.
			ClearValidationResult();
			XmlSchemaCollection xmlSchemas = new XmlSchemaCollection();
			xmlSchemas.Add("", xsdDoc);
			// The DOM is written out as text and parsed again because the validating reader
			// consumes a reader, not an XmlDocument.
			XmlTextReader rdr = new XmlTextReader(new StringReader(xmlDoc.OuterXml));
			// A null resolver here, and one without fallback on the validating reader, stop external resources from being fetched.
			rdr.XmlResolver = null;
			XmlValidatingReader vldr = new XmlValidatingReader(rdr);
			vldr.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver();
			vldr.Schemas.Add(xmlSchemas);
			// With a handler attached, errors are reported here instead of being thrown, so the
			// read loop walks the whole document.
			vldr.ValidationEventHandler += new ValidationEventHandler(ValidationErrorHandler);
			while(vldr.Read());
			
			vldr.Close();
			return !LastValidationFailed;
		}
		#endregion

		#region Properties
		public string LastValidationMessage
		{
			get
			{
				return validationMessage;
			}
		}

		public bool LastValidationFailed
		{
			get
			{
				return validationMessage != string.Empty;
			}
		}
		#endregion


		#region XsdValidationEventListener
		private void ValidationErrorHandler(object sender, ValidationEventArgs args)
		{
			// Each error overwrites the previous one, so after several errors only the last is
			// kept.
			validationMessage = args.Message;
		}

		#endregion

		private void ClearValidationResult()
		{
			validationMessage = string.Empty;
		}
	}
}
