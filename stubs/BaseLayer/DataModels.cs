// Stand-in for DataModels.Version of the outside assembly DRADEVIO.OpenAPISDK.BaseLayer
// (not to be had): the device's OpenAPI version that the SDK keeps after Connect.
namespace DRADEVIO.OpenAPISDK.BaseLayer.DataModels
{
    public class Version
    {
        public int Major;
        public int Minor;
    }
}
