using System.Text.Json.Serialization;

namespace Lordador.NativeShell;

[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull)]
[JsonSerializable(typeof(IncomingShare))]
[JsonSerializable(typeof(string[]))]
public partial class ShareJson : JsonSerializerContext
{
}
