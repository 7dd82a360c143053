// Stand-in for the vendor's storage upload and storage store services: a draft's files, whole in
// one multipart request or in chunks joined by the complete call with their SHA-256 checked, and
// icons, each kept under the key it returns.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace VelverenCloud
{
    internal static class StorageEndpoints
    {
        /// <summary>POST multipart: "file" and the fields updateId and fileName (relative path).</summary>
        public const string FileUploadPath = "api/storage/upload/file";

        /// <summary>POST the chunk's bytes with the headers X-File-Id, X-File-Name, X-Chunk-id (from 1), X-Chunks-amount.</summary>
        public const string ChunkUploadPath = "api/storage/upload/chunk";

        /// <summary>PUT JSON {updateId, fileName, sha256Hash}: joins the file's chunks.</summary>
        public const string CompleteUploadPath = "api/storage/upload/complete";

        /// <summary>POST multipart "file": {"key": ...}; the SDK's StorageStoreClient posts here.</summary>
        public const string IconsPath = "icons";

        private class CompleteUploadRequest
        {
            public Guid? UpdateId { get; set; }

            public string FileName { get; set; }

            public string Sha256Hash { get; set; }
        }

        public static void Map(RouteGroupBuilder customers, CloudState state)
        {
            customers.MapPost(FileUploadPath, async (HttpContext http) =>
            {
                var form = http.Request.HasFormContentType ? await http.Request.ReadFormAsync() : null;
                var file = form?.Files["file"];
                string fileName = form?["fileName"];
                if (file == null || !Guid.TryParse(form["updateId"], out var updateId) || string.IsNullOrEmpty(fileName))
                {
                    return CloudServer.Fail(400, "The form needs the file, its updateId and its fileName");
                }
                if (state.FindDraft(CloudServer.CustomerOf(http), updateId) == null)
                {
                    return CloudServer.Fail(404, $"Draft {updateId} not found");
                }

                using var stream = file.OpenReadStream();
                var sha256 = Convert.ToHexString(await SHA256.HashDataAsync(stream));
                state.Files[(updateId, fileName)] = new StoredFile { Size = file.Length, Sha256 = sha256 };
                return Results.Ok();
            });

            customers.MapPost(ChunkUploadPath, async (HttpContext http) =>
            {
                var headers = http.Request.Headers;
                string fileName = headers["X-File-Name"];
                if (!Guid.TryParse(headers["X-File-Id"], out var updateId) || string.IsNullOrEmpty(fileName)
                    || !int.TryParse(headers["X-Chunk-id"], out var chunkId) || !int.TryParse(headers["X-Chunks-amount"], out var amount)
                    || chunkId < 1 || chunkId > amount)
                {
                    return CloudServer.Fail(400, "The chunk needs X-File-Id, X-File-Name, X-Chunk-id and X-Chunks-amount");
                }
                if (state.FindDraft(CloudServer.CustomerOf(http), updateId) == null)
                {
                    return CloudServer.Fail(404, $"Draft {updateId} not found");
                }

                using var buffer = new MemoryStream();
                await http.Request.Body.CopyToAsync(buffer);
                var upload = state.Chunks.GetOrAdd((updateId, fileName), _ => new ChunkedUpload { Amount = amount });
                upload.Parts[chunkId] = buffer.ToArray();
                return Results.Ok();
            });

            customers.MapPut(CompleteUploadPath, async (HttpContext http) =>
            {
                var request = await CloudServer.ReadAsync<CompleteUploadRequest>(http.Request);
                if (request?.UpdateId == null || string.IsNullOrEmpty(request.FileName))
                {
                    return CloudServer.Fail(400, "The complete call needs updateId and fileName");
                }
                var updateId = request.UpdateId.Value;
                var key = (updateId, request.FileName);
                if (state.FindDraft(CloudServer.CustomerOf(http), updateId) == null || !state.Chunks.TryGetValue(key, out var upload))
                {
                    return CloudServer.Fail(404, $"No chunks of {request.FileName} for draft {request.UpdateId}");
                }
                if (upload.Parts.Count != upload.Amount)
                {
                    return CloudServer.Fail(400, $"{upload.Parts.Count} of the {upload.Amount} chunks of {request.FileName} arrived");
                }

                using var sha256 = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
                foreach (var part in upload.Parts.OrderBy(p => p.Key))
                {
                    sha256.AppendData(part.Value);
                }
                var hash = Convert.ToHexString(sha256.GetHashAndReset());
                if (!string.Equals(hash, request.Sha256Hash, StringComparison.OrdinalIgnoreCase))
                {
                    return CloudServer.Fail(400, $"The SHA-256 of the joined {request.FileName} differs from the one sent");
                }
                state.Chunks.TryRemove(key, out _);
                state.Files[key] = new StoredFile { Size = upload.Parts.Values.Sum(p => (long)p.Length), Sha256 = hash };
                return Results.Ok();
            });

            customers.MapPost(IconsPath, async (HttpContext http) =>
            {
                var file = http.Request.HasFormContentType ? (await http.Request.ReadFormAsync()).Files["file"] : null;
                if (file == null)
                {
                    return CloudServer.Fail(400, "The form needs the icon as file");
                }

                using var buffer = new MemoryStream();
                await file.CopyToAsync(buffer);
                var key = "icons/" + Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
                state.Icons[key] = buffer.ToArray();
                return CloudServer.Json(new { key });
            });
        }
    }
}
