/*
 * Managed views of PS3 targets whose setters are internal, so only this assembly fills them.
 * Target keeps the native handle and receives its address later. TargetInfo and TargetType carry
 * the same fields as SNPS3TargetInfo and TMAPI_TARGET_TYPE.
 */
namespace Tmapi
{
  public unsafe class Target
  {
    internal SNPS3Protocol* m_protocol;

    internal Target(int id)
    {
      this.Id = id;
    }

    public int Id { get; private set; }

    /// <summary>
    /// Ip and Port stay null and 0 until GetConnectionInfo sets them.
    /// </summary>
    public string Ip { get; internal set; }

    public uint Port { get; internal set; }
  }

  public class TargetInfo
  {
    public Target hTarget { get; internal set; }

    public TargetInfoFlags Flags { get; internal set; }

    public string Name { get; internal set; }

    public string Type { get; internal set; }

    public string Info { get; internal set; }

    public string HomeDir { get; internal set; }

    public string FileServeDir { get; internal set; }

    public ulong Boot { get; internal set; }
  }

  public class TargetType
  {
    public string Type { get; internal set; }

    public string Description { get; internal set; }
  }
}
