/*
 * Keeps users and product licenses in an XML file, and derives CD keys and ciphers from MD5
 * hashes. Every public call loads the file again, and every write saves it at once, so nothing is
 * held between calls. The entrance-key methods build on the traditional ones: SetLicenese derives
 * a key and stores it, and CheckLicense reads the stored record and compares it with a key derived
 * again.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Renlaza.LIC.Common.Entities;

namespace Renlaza.LIC.Business.Facade
{
    public class LicenseManager
    {
        /// <summary>
        /// Resolved once per process under the application base directory; the file needs a root
        /// element that holds the User and License children.
        /// </summary>
        private static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "LicData.xml");

        public void ValidateUser(string username, string password)
        {
            if (!XDocument.Load(DataFile).Root.Elements("User").Any(u => (string)u.Attribute("Name") == username && (string)u.Attribute("Password") == password))
                throw new UnauthorizedAccessException("Wrong user or password");
        }

        public string TraditionalGetCDKey(string entranceKey, string productversion)
        {
            if (string.IsNullOrEmpty(entranceKey))
                throw new ArgumentException("Empty entrance key");
            // Hashes "entranceKey|version" and keeps the first 8 of MD5's 16 bytes as
            // hyphen-separated hex, so a key always has the 23-character form
            // XX-XX-XX-XX-XX-XX-XX-XX.
            return BitConverter.ToString(Hash(entranceKey + "|" + productversion), 0, 8);
        }

        public void TraditionalSetLicenese(int productID, string serial, string productversion, string CDKey)
        {
            XDocument data = XDocument.Load(DataFile);
            // Removes any record for this product and version before adding the new one, so a
            // second set replaces the first rather than adding a duplicate, and Find keeps seeing
            // one match.
            Find(data, productID, productversion)?.Remove();
            data.Root.Add(new XElement("License", new XAttribute("ProductID", productID), new XAttribute("ProductVersion", productversion),
                new XAttribute("Serial", serial), new XAttribute("CDKey", CDKey)));
            data.Save(DataFile);
        }

        public TraditionalInfoLicense TraditionalCheckLicense(int productID, string productversion)
        {
            XElement license = Find(XDocument.Load(DataFile), productID, productversion);
            // With no record, Licensed is false and Serial and CDKey stay null.
            return new TraditionalInfoLicense { ProductID = productID, ProductVersion = productversion, Licensed = license != null,
                Serial = (string)license?.Attribute("Serial"), CDKey = (string)license?.Attribute("CDKey") };
        }

        public string SetLicenese(int productID, string serial, string productversion, string entranceKey)
        {
            string CDKey = TraditionalGetCDKey(entranceKey, productversion);
            TraditionalSetLicenese(productID, serial, productversion, CDKey);
            return CDKey;
        }

        public TraditionalInfoLicense CheckLicense(int productID, string productversion, string serial, string entranceKey)
        {
            TraditionalInfoLicense info = TraditionalCheckLicense(productID, productversion);
            // All three checks must pass; because && short-circuits, an empty entrance key throws
            // only when a record exists and its serial matches.
            info.Licensed = info.Licensed && info.Serial == serial && info.CDKey == TraditionalGetCDKey(entranceKey, productversion);
            return info;
        }

        public string Cypher(string regularString, string publicKey)
        {
            return Convert.ToBase64String(Transform(publicKey, true, Encoding.UTF8.GetBytes(regularString)));
        }

        public string DeCypher(string cypheredString, string publicKey)
        {
            return Encoding.UTF8.GetString(Transform(publicKey, false, Convert.FromBase64String(cypheredString)));
        }

        private static byte[] Transform(string publicKey, bool encrypt, byte[] bytes)
        {
            TripleDES des = TripleDES.Create();
            // MD5 gives 16 bytes, a valid two-key TripleDES length; decrypting with a different
            // key usually fails the default padding check and throws CryptographicException.
            des.Key = Hash(publicKey);
            des.Mode = CipherMode.ECB;
            return (encrypt ? des.CreateEncryptor() : des.CreateDecryptor()).TransformFinalBlock(bytes, 0, bytes.Length);
        }

        private static byte[] Hash(string text)
        {
            return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
        }

        private static XElement Find(XDocument data, int productID, string productversion)
        {
            // Both attributes are compared exactly; a License element without ProductID makes the
            // int cast throw.
            return data.Root.Elements("License").FirstOrDefault(l => (int)l.Attribute("ProductID") == productID && (string)l.Attribute("ProductVersion") == productversion);
        }
    }
}
