// Stand-in for the analysis engine ZENLELIX.SAPFire, which is installed beside the driver and is
// not in this repository: only what the driver calls, written from its callers.
namespace ZENLELIX.SAPFire
{
  /// <summary>
  /// Base of the engine's objects: each describes itself to the engine's log.
  /// </summary>
  public abstract class cObject
  {
    public abstract void PrintSelf();
  }
}
