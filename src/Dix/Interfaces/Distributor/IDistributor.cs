/*
 * Supplies distributor branding as strings: distributor, product and software names, logo and
 * banner values, and a report logo path.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Distributor
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDistributor
    {
        string ReportLogoPath { get; }

        string DistributorName { get; }

        string ProductName { get; }

        string SoftwareName { get;}

        string DistributorLogo { get; }

        String DistributorBanner{ get;}
    }
}
