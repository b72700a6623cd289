/*
 * Gives an asset its localized display name and description by asking the shared AppLocalization
 * instance for keys built from the inherited id, so id "hq" looks up "hq_name".
 */
using BridaFen.Common.Singleton;
using Dbg = Thrift.Protocol.TProtocolException;
using Str = Thrift.Protocol.TStruct;
using Fld = Thrift.Protocol.TField;
using Tp = Thrift.Protocol.TType;
using Pt = Thrift.Protocol.TProtocol;
using Util = Thrift.Protocol.TProtocolUtil;


public class HeadQuartersEntityDM : AssetDM, ILocalizedName
{
  public HeadQuartersEntityDM()
  {
  }

  public string name
  {
    get
    {
      return Singleton<AppLocalization>.instance.Get(this.id + "_name");
    }
  }

  public string description
  {
    get
    {
      return Singleton<AppLocalization>.instance.Get(this.id + "_description");
    }
  }
}
