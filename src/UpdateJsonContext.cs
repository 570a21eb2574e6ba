using System.Text.Json;
using System.Text.Json.Serialization;

namespace Starter;

[JsonSerializable(typeof(UpdateManifest))]
[JsonSerializable(typeof(HashCache))]
[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase)]
internal partial class UpdateJsonContext : JsonSerializerContext;
