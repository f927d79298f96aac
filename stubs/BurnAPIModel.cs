// Stand-in for the vendor framework's burn model. The device layer is not rebuilt; this only
// lets the SDK's code create and dispose it.
namespace Nero.Framework.Burn.BurnAPIModel
{
    using System;

    /// <summary>
    /// The burn model shared by the engine.
    /// </summary>
    public class BurnAPIBurnModel : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
