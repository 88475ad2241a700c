// Stand-in for JsonFx: two scripts only say `using JsonFx.Json;`, and a namespace needs one type to exist.
namespace JsonFx.Json
{
	public static class JsonFxStandIn { }
}
