namespace Lordador.NativeShell
{
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(PropertyNamingPolicy = global::System.Text.Json.Serialization.JsonKnownNamingPolicy.CamelCase, DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Lordador.NativeShell.IncomingShare))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(string[]))]
    public partial class ShareJson : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
