/*
 * Declares RegProvDel, a callback that takes one Provider and returns nothing.
 */
namespace ConnectConfig
{
    public partial class ConfigModelProviders
    {
        public delegate void RegProvDel(Provider prov);

    }
}
