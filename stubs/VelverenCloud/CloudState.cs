// Stand-in for the vendor cloud's stored data: the regions, customers and limits read from the data
// file, and in memory the tokens issued, the drafts, the files uploaded, the products and the icons.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using velveren.appcatbroker.client;
using velveren.cloud.geolocation.api;

namespace VelverenCloud
{
    /// <summary>
    /// The data file's content.
    /// </summary>
    public class CloudData
    {
        public List<Region> Regions { get; set; } = new List<Region>();

        public List<CustomerData> Customers { get; set; } = new List<CustomerData>();
    }

    public class CustomerData
    {
        public Guid CustomerId { get; set; }

        public string Name { get; set; }

        public string RegionId { get; set; }

        /// <summary>
        /// The signed-in user names that reach this customer; "*" stands for any.
        /// </summary>
        public List<string> Users { get; set; } = new List<string>();

        public CustomerLimitsDto Limits { get; set; }

        public bool IsReachedBy(string user)
            => Users.Any(u => u == "*" || string.Equals(u, user, StringComparison.OrdinalIgnoreCase));
    }

    internal class Draft
    {
        public Guid CustomerId { get; set; }

        public ApplicationCreationResponse Response { get; set; }

        public bool IsUpdate { get; set; }
    }

    internal class StoredFile
    {
        public long Size { get; set; }

        public string Sha256 { get; set; }
    }

    internal class ChunkedUpload
    {
        public int Amount { get; set; }

        public ConcurrentDictionary<int, byte[]> Parts { get; } = new ConcurrentDictionary<int, byte[]>();
    }

    internal class Product
    {
        public Guid CustomerId { get; set; }

        public ProductDto Dto { get; set; }

        public long SizeBytes { get; set; }
    }

    internal class CloudState
    {
        public CloudState(CloudData data)
        {
            Data = data;
        }

        public CloudData Data { get; }

        public ConcurrentDictionary<string, CustomerData> CustomerTokens { get; } = new ConcurrentDictionary<string, CustomerData>();

        public ConcurrentDictionary<Guid, Draft> Drafts { get; } = new ConcurrentDictionary<Guid, Draft>();

        /// <summary>
        /// The files that arrived whole, by draft (update id) and relative file name.
        /// </summary>
        public ConcurrentDictionary<(Guid, string), StoredFile> Files { get; } = new ConcurrentDictionary<(Guid, string), StoredFile>();

        public ConcurrentDictionary<(Guid, string), ChunkedUpload> Chunks { get; } = new ConcurrentDictionary<(Guid, string), ChunkedUpload>();

        public ConcurrentDictionary<Guid, Product> Products { get; } = new ConcurrentDictionary<Guid, Product>();

        public ConcurrentDictionary<string, byte[]> Icons { get; } = new ConcurrentDictionary<string, byte[]>();

        public List<Product> ProductsOf(CustomerData customer)
            => Products.Values.Where(p => p.CustomerId == customer.CustomerId).ToList();

        public Product FindProduct(CustomerData customer, Guid productId)
            => Products.TryGetValue(productId, out var product) && product.CustomerId == customer.CustomerId ? product : null;

        public Draft FindDraft(CustomerData customer, Guid updateId)
            => Drafts.TryGetValue(updateId, out var draft) && draft.CustomerId == customer.CustomerId ? draft : null;

        /// <summary>
        /// Opens a draft whose files go to the storage paths that StorageEndpoints serves.
        /// </summary>
        public ApplicationCreationResponse OpenDraft(CustomerData customer, Guid productId, int revisionId, bool isUpdate)
        {
            var response = new ApplicationCreationResponse
            {
                UpdateId = Guid.NewGuid(),
                ProductId = productId,
                RevisionId = revisionId,
                FileUploadPath = StorageEndpoints.FileUploadPath,
                ChunkedFileUploadPath = StorageEndpoints.ChunkUploadPath,
                FileCompleteUploadPath = StorageEndpoints.CompleteUploadPath,
            };
            Drafts[response.UpdateId] = new Draft { CustomerId = customer.CustomerId, Response = response, IsUpdate = isUpdate };
            return response;
        }
    }
}
