/*
 * Exposes license operations as SOAP web methods, each a thin pass-through to the business
 * facade's LicenseManager. Every method builds a new LicenseManager, calls ValidateUser with the
 * caller's username and password, and then forwards the remaining arguments to the matching facade
 * method on that same instance. No state is held on the service between requests, so each call
 * stands on its own.
 */
using System.Web.Services;
using System.ComponentModel;
using Renlaza.LIC.Business.Facade;
using System;
using Renlaza.LIC.Common.Entities;
using LicenseManager = Renlaza.LIC.Business.Facade.LicenseManager;


namespace Renlaza.LIC.WEB.Services
{
    /// <summary>
    /// Descripción breve de LicWebMngService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBindingAttribute(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class LicWebMngService : WebService
    {

        [WebMethod]
        public String TraditionalGetCDKey(string entranceKey, string productversion, string username, string password)
        {
            // The order matters: the user is validated on this instance before the key lookup
            // runs.
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.TraditionalGetCDKey(entranceKey, productversion);
        }


        /// <summary>
        /// Returns nothing to the caller, whereas SetLicenese further down passes back the facade's
        /// string result.
        /// </summary>
        [WebMethod]
        public void TraditionalSetLicenese(int productID, string serial, string productversion, string CDKey, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            licManager.TraditionalSetLicenese(productID, serial, productversion, CDKey);
        }


        [WebMethod]
        public TraditionalInfoLicense TraditionalCheckLicenese(int ProductID, string productversion, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.TraditionalCheckLicense(ProductID, productversion);
        }


        [WebMethod]
        public string SetLicenese(int ProductID, string serial, string productversion, string EntranceKey, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.SetLicenese(ProductID, serial, productversion, EntranceKey);
        }


        /// <summary>
        /// Returns the same TraditionalInfoLicense type as TraditionalCheckLicenese, but also hands
        /// the serial and entrance key to the facade's check.
        /// </summary>
        [WebMethod]
        public TraditionalInfoLicense CheckLicenese(int ProductID, string productversion, string serial, string EntranceKey, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.CheckLicense(ProductID, productversion, serial, EntranceKey);
        }


        /// <summary>
        /// The PublicKey argument goes to the facade unchanged; this service does no encryption
        /// itself.
        /// </summary>
        [WebMethod]
        public string Cypher(string RegularString, string PublicKey, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.Cypher(RegularString, PublicKey);
        }


        /// <summary>
        /// Takes the same PublicKey argument as Cypher and passes it through untouched.
        /// </summary>
        [WebMethod]
        public string DeCypher(string CypheredString, string PublicKey, string username, string password)
        {
            LicenseManager licManager = new LicenseManager();
            licManager.ValidateUser(username, password);
            return licManager.DeCypher(CypheredString, PublicKey);
        }
    }

    
}
