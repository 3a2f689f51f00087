// Stand-in for the central server's client API: the product-manager names of vendors and product
// types that the licence views compare the installation's values with (read from the data folder's
// installation file). Each constant has the type of the value it is compared with. They sit in
// the namespace Garvanex, which encloses the views that use them without an import.
using CentralServer;

namespace Garvanex
{
    public static class ProductManagerVendors
    {
        public const Vendors DashVisionDeviceVendor = Vendors.DashVisionDeviceVendor;
    }

    public static class ProductVendors
    {
        public const Vendors Cisco = Vendors.Cisco;
    }

    public static class ProductManagerProductTypes
    {
        public const ProductTypes BattanSoft = ProductTypes.PtVigilS;
    }
}
