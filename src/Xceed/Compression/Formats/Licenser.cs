/*
 * Keeps the licenses created from keys and answers feature checks against them. Setting LicenseKey
 * creates a license, replaces any entry with the same product and version, and passes the key on
 * to the core Compression licenser. VerifyLicense creates a license from an empty key on first use
 * outside design time. The feature overload reports an upgrade and throws a license exception when
 * no license allows the feature.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Licensing;

namespace Xceed.Compression.Formats
{
  [System.Runtime.InteropServices.ComVisible( false )]
  public static class Licenser
  {
    /// <summary>
    /// Holds at most one entry per product, major and minor version; changes are made under its
    /// SyncRoot lock.
    /// </summary>
    private static List<XceedLicense> LicenseList = new List<XceedLicense>( );
    private static string _licenseKey = string.Empty;

    public static string LicenseKey
    {
      get
      {
        return _licenseKey;
      }

      // The license is created before the key is stored, so if creation throws, LicenseKey keeps
      // its old value.
      set
      {
        if( value == null )
          throw new ArgumentNullException( "LicenseKey" );

        CreateLicense( value );
        _licenseKey = value;

        // Need to make sure that the core Compression license is applied as well.
        Xceed.Compression.Licenser.LicenseKey = _licenseKey;
      }
    }

    internal static void VerifyLicense( )
    {
      // Skipped at design time, so the list can stay empty there and the feature check then
      // returns early.
      if( ( LicenseList.Count == 0 ) && ( LicenseManager.UsageMode != LicenseUsageMode.Designtime ) )
        CreateLicense( String.Empty );
    }

    internal static void VerifyLicense( FeatureID featureId )
    {
      VerifyLicense( );

      // if there's no license, exiting method .
      if( LicenseList.Count == 0 )
        return;

      string description = null;

      switch( featureId )
      {
        case FeatureID.XceedCompressedStreamEncryption:
          if( !Licenser.AllowXceedCompressedStreamEncryption )
            description = "XceedCompressedStream encryption feature available in Xceed Zip for .NET v3.5 or higher";
          break;
      }

      if( description != null )
      {
        // Both the upgrade display and the exception message use the most recently added license.
        XceedLicense lastLicense = LicenseList[ LicenseList.Count - 1 ];
        lastLicense.DisplayFeatureRequireUpgrade( lastLicense.VersionMajor,
          lastLicense.VersionMinor,
          lastLicense.Product,
          description );

        ExceptionThrower.ThrowLicenseException( null, null, "You are using a v"
          + lastLicense.VersionMajor
          + "." + lastLicense.VersionMinor + " registered license key but are accessing the " + description + "." );
      }
    }

    /// <summary>
    /// The loop breaks right after Remove, because enumerating a List after changing it throws.
    /// </summary>
    private static void CreateLicense( string licenseKey )
    {
      XceedLicense newLicense = CompressionFormatsLicense.CreateLicense( licenseKey, typeof( Licenser ) );

      lock( ( (System.Collections.ICollection)LicenseList ).SyncRoot )
      {
        foreach( CompressionFormatsLicense itemLic in LicenseList )
        {
          if( itemLic.Product == newLicense.Product
            && itemLic.VersionMajor == newLicense.VersionMajor
            && itemLic.VersionMinor == newLicense.VersionMinor )
          {
            LicenseList.Remove( itemLic );
            break;
          }
        }

        LicenseList.Add( newLicense );
      }
    }

    internal static bool AllowXceedCompressedStreamEncryption
    {
      get
      {
        foreach( XceedLicense license in LicenseList )
        {
          switch( license.Product )
          {
            case Product.XceedZipNET:
            case Product.XceedZipNETCF:
            case Product.XceedFtpNET:
            case Product.XceedZipNETSfx:

              // Example: version 3.5 passes, while 3.4 fails and the search moves on to the next
              // license.
              if( ( license.VersionMajor >= 3 ) && ( license.VersionMinor >= 5 ) )
                return true;

              break;

            default:
              break;
          }
        }

        return false;
      }
    }
  }
}
