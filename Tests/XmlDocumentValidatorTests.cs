/*
 * Checks that each validation is judged on its own: a valid run leaves LastValidationMessage
 * empty, an invalid run fills it, and a later valid run passes again.
 */
using System.IO;
using System.Xml;
using Telerik.RadSplitterUtils;
using Xunit;

public class XmlDocumentValidatorTests
{
	readonly XmlDocumentValidator validator = new XmlDocumentValidator();

	bool Validate(string xml)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xml);
		// The schema accepts a single element that holds an xs:int.
		return validator.ValidateDocument(xmlDoc, new XmlTextReader(new StringReader("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='ñ' type='xs:int'/></xs:schema>")));
	}

	[Fact]
	public void ValidPassesInvalidFailsAndValidPassesAgain()
	{
		Assert.True(Validate("<ñ>1</ñ>"));
		Assert.Equal("", validator.LastValidationMessage);
		Assert.False(Validate("<ñ>x</ñ>"));
		Assert.NotEqual("", validator.LastValidationMessage);
		Assert.True(Validate("<ñ>1</ñ>"));
	}
}
