<%@ WebService Language="C#" Class="Renlaza.LIC.WEB.Services.LicWebMngService" %>
