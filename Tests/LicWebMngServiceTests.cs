/*
 * Runs the license web service through its public calls, passing the same user and password on
 * each one. The tests check that CD keys are stable for a given entrance key and version, that a
 * second set replaces the first, and that a check needs the right serial and key. They also check
 * that ciphering round-trips and that bad credentials or input are refused.
 */
using System;
using System.Security.Cryptography;
using Renlaza.LIC.WEB.Services;
using Xunit;

public class LicWebMngServiceTests
{
    const string User = "admin", Password = "admin";
    readonly LicWebMngService service = new LicWebMngService();

    [Fact]
    public void CDKeyDependsOnEntranceKeyAndVersion()
    {
        string key = service.TraditionalGetCDKey("E1", "1.0", User, Password);
        Assert.Equal(key, service.TraditionalGetCDKey("E1", "1.0", User, Password));
        Assert.NotEqual(key, service.TraditionalGetCDKey("E1", "2.0", User, Password));
    }

    [Fact]
    public void TraditionalLicenseIsRecordedAndReplaced()
    {
        service.TraditionalSetLicenese(7, "S1", "1.0", "K1", User, Password);
        // Same product and version with a new serial, so the check must report S2 to show the
        // first record was replaced.
        service.TraditionalSetLicenese(7, "S2", "1.0", "K2", User, Password);
        var info = service.TraditionalCheckLicenese(7, "1.0", User, Password);
        Assert.True(info.Licensed);
        Assert.Equal("S2", info.Serial);
        Assert.False(service.TraditionalCheckLicenese(7, "9.9", User, Password).Licensed);
    }

    [Fact]
    public void EntranceKeyLicenseIsCheckedBySerialAndKey()
    {
        service.SetLicenese(8, "S", "1.0", "E", User, Password);
        Assert.True(service.CheckLicenese(8, "1.0", "S", "E", User, Password).Licensed);
        // Same serial but a different entrance key, so the stored CD key no longer matches the one
        // derived from X.
        Assert.False(service.CheckLicenese(8, "1.0", "S", "X", User, Password).Licensed);
    }

    [Fact]
    public void DeCypherGivesBackTextOnlyWithSameKey()
    {
        string cyphered = service.Cypher("plain text", "key", User, Password);
        Assert.Equal("plain text", service.DeCypher(cyphered, "key", User, Password));
        Assert.ThrowsAny<CryptographicException>(() => service.DeCypher(cyphered, "other", User, Password));
    }

    [Fact]
    public void WrongPasswordIsRefusedAndRecordsNothing()
    {
        Assert.Throws<UnauthorizedAccessException>(() => service.TraditionalSetLicenese(9, "S", "1.0", "K", User, "wrong"));
        // Product 9 appears only in this test, so a Licensed result would mean the refused call
        // still wrote a record.
        Assert.False(service.TraditionalCheckLicenese(9, "1.0", User, Password).Licensed);
    }

    [Fact]
    public void EmptyEntranceKeyIsRefused()
    {
        Assert.Throws<ArgumentException>(() => service.TraditionalGetCDKey("", "1.0", User, Password));
    }
}
