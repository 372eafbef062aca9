/*
 * Fetches organizations and the menu from two configured HTTP endpoints, flattens them into
 * OrganizationDto and ProductDto lists, and serves lookups from the shared cache under two keys.
 * Each lookup hands a fetch method to the cache's GetOrCreate instead of calling it directly. A
 * fetch failure is logged and yields null, which the lookups turn into an ArgumentNullException or
 * a null result. UpdateCache removes both keys before rebuilding them. CheckConfig calls the fetch
 * methods directly and bypasses the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AlraTor.Models;
using CacheManager;
using ConfigManager.Models;
using LogManager;
using Newtonsoft.Json;
using Ninject;

namespace AlraTor
{
    /// <summary>
    /// Предоставляет клиента для работы с Бессмо сервисом
    /// </summary>
    internal class IxtanoClient : IIxtanoClient
    {

        #region props

        /// <summary>
        /// Shared cache holding the organization and product lists; every access in this class goes
        /// through the two key constants below.
        /// </summary>
        private readonly ICacheMemory _cache;
        private readonly ILogger _logger;
        private readonly HttpClient _client;
        private readonly IIxtanoConfig _config;
        /// <summary>
        /// Keys under which the organization and product lists are stored; UpdateCache removes
        /// exactly these two.
        /// </summary>
        private const string OrganizationsCacheKey = "Organization";
        private const string ProductsCacheKey = "products";
        #endregion

        #region ctor

        public IxtanoClient(ICacheMemory cache, IIxtanoConfig config)
        {
            _cache = cache;
            _logger = LogDIController.GetLogger("IxtanoClient");
            _config = config;
            // The bearer token is fixed when the client is built; a changed OrganizationToken takes effect
            // only in a newly built client.
            _client = HttpClientExtension.GetClient(_config.OrganizationToken);
        }
        #endregion

        /// <summary>
        /// Получает все организация для настройки, если не каких данных нет то
        /// возвращается null
        /// </summary>
        private List<OrganizationDto> GetOrganizations()
        {
            try
            {
                // Blocks on the request, which carries the Bearer token set in the constructor. A
                // non-success status is turned into an exception holding the response body, so it
                // ends in the same catch as network or JSON errors.
                var response = _client.GetAsync(new Uri(_config.OrganizationUrl)).Result;

                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException(response.Content.ReadAsStringAsync().Result);

                var content = response.Content.ReadAsStringAsync().Result;
                var org = JsonConvert.DeserializeObject<OrganizationResponse>(content);
                // A reply with Success false gives null rather than an empty list. Otherwise each
                // organization maps to a DTO whose Id comes from IikoId, not from the integer Id.
                // A successful reply with no data array makes Select throw, which is caught and
                // also gives null.
                return org.Success ? org.Data.Select(s => new OrganizationDto
                {
                    Id = s.IikoId,
                    Inn = s.Inn,
                    Name = s.Name,
                    DeliveryFiscalTimes = s.DeliveryFiscalTimes,
                    DineInFiscalTimes = s.DineInFiscalTimes,
                    PickUpFiscalTimes = s.PickUpFiscalTimes

                }).ToList() : null;
            }
            catch (Exception e)
            {
                _logger.Warning("При попытке получить данные организации из службы Беллиссимо, произошел сбой: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Fetches the menu list and flattens it into products: for each top-level menu, its own
        /// products and the products of its direct groups, each followed by its crust variants.
        /// Groups nested deeper than one level are not read. Any failure gives null.
        /// </summary>
        private List<ProductDto> GetMenuItems()
        {
            try
            {
                var response = _client.GetAsync(new Uri(_config.MenuUrl)).Result;

                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException(response.Content.ReadAsStringAsync().Result);

               var content = response.Content.ReadAsStringAsync().Result;
               var menus = JsonConvert.DeserializeObject<List<Menu>>(content);
                var products = new  ConcurrentBag<ProductDto>();
                // The menus are walked on up to 8 threads, so results go into a ConcurrentBag and
                // their order is not stable between calls.
                menus.AsParallel().WithDegreeOfParallelism(8).ForAll(menuItem =>
                {
                    // Products and Groups must be non-null lists. A missing one throws inside
                    // ForAll; the exception reaches the outer catch wrapped in an
                    // AggregateException, and the whole menu yields null.
                    if (menuItem.Products.Count > 0)
                    {
                        menuItem.Products.ForEach(product =>
                        {

                            // Crust variants are added as separate products with their own Ids,
                            // before the base product. Example: a product with two crusts adds
                            // three DTOs.
                            if (product.Crusts != null && product.Crusts.Products.Count > 0)
                            {
                                product.Crusts.Products.ForEach(p =>
                                {
                                    // ClassCode is untyped, so Ikpu takes its ToString form, or an
                                    // empty string when it is null.
                                    products.Add(new ProductDto
                                    {
                                        Id = p.Id,
                                        Name = p.Name,
                                        Ikpu = p.ClassCode != null ? p.ClassCode.ToString(): string.Empty,
                                        PackageCode = p.Barcode,           
                                        Units = p.Units
                                    });
                                });

                            }
                           
                            products.Add(new ProductDto
                            {
                                Id = product.Id,
                                Ikpu = product.ClassCode != null ? product.ClassCode.ToString() : string.Empty,
                                Name = product.Name,
                                PackageCode = product.Barcode,
                                Units = product.Units
                            });
                    });
                    }

                    // Groups have the same shape as menus, but only their Products list is read,
                    // with the same crust expansion as above.
                    if (menuItem.Groups.Count > 0) 
                    {
                        menuItem.Groups.ForEach(group =>
                        {
                            if (group.Products.Count > 0)
                            {
                                group.Products.ForEach(product =>
                                {
                                    if (product.Crusts != null && product.Crusts.Products.Count > 0)
                                    {
                                        product.Crusts.Products.ForEach(p =>
                                        {
                                            products.Add(new ProductDto
                                            {
                                                Id = p.Id,
                                                Name = p.Name,
                                                Ikpu = p.ClassCode != null ? p.ClassCode.ToString() : String.Empty,
                                                PackageCode = p.Barcode,
                                                Units = p.Units
                                            });
                                        });

                                    }

                                    products.Add(new ProductDto
                                    {
                                        Id = product.Id,
                                        Ikpu = product.ClassCode != null ? product.ClassCode.ToString() : String.Empty,
                                        Name = product.Name,
                                        PackageCode = product.Barcode,
                                        Units = product.Units
                                    });
                                });
                            }
                        });
                    }
                  
                });

                // The HashSet drops entries that ProductDto's equality treats as equal, such as
                // one product listed in two menus if ProductDto compares by value. The resulting
                // order follows the set, not the menu.
                return new HashSet<ProductDto>(products).ToList();
            }
            catch (Exception e)
            {
                _logger.Warning("При попытке получить данные организации из службы Беллиссимо, произошел сбой: " + e.Message);
                return null;
            }
            
        }

        #region interface impl
        public OrganizationDto GetOrganization(object id)
        {
            // GetOrganizations is passed as a factory to the cache rather than called here. A null
            // result means the fetch failed or the reply reported no success, and it is turned
            // into an exception.
            var cacheData = _cache.GetOrCreate(OrganizationsCacheKey, GetOrganizations);

            if(cacheData is null)
                throw new ArgumentNullException("cacheData", "Дынные для организации не были получены из системы Беллиссимо");

            // Both sides are compared as strings, so id may be a Guid or a string in Guid's
            // default lowercase hyphenated form. An uppercase or brace-wrapped string will not
            // match, and a null id throws. No match returns null.
            return cacheData.FirstOrDefault(q => q.Id.ToString() == id.ToString());
        }
        public ProductDto GetProduct(object id)
        {
            if(id is null)
                return null; 

            // A string that does not parse leaves productId as Guid.Empty, so an id such as "abc"
            // returns null before the cache is read.
            Guid.TryParse(id.ToString(), out Guid productId);

            if (productId == Guid.Empty)
                return null;

            var cacheData = _cache.GetOrCreate(ProductsCacheKey, GetMenuItems);

            if (cacheData is null)
                throw new ArgumentNullException("cacheData", "Дынные для позиций не были получены из системы Беллиссимо");

            return cacheData.FirstOrDefault(q => q.Id == productId);
        }
        
        /// <summary>
        /// Not part of IIxtanoClient. Each id must be a Guid or a string that Guid.Parse accepts,
        /// otherwise a FormatException is thrown. Ids with no matching product are skipped.
        /// </summary>
        public List<ProductDto> GetProducts(List<object> listId)
        {
            var cacheData = _cache.GetOrCreate(ProductsCacheKey, GetMenuItems);

            if (cacheData != null)
            {
                // The result keeps the cached list's order, not the order of listId, and an id
                // given twice still yields its product once.
                var products = cacheData.Where(
                                    q => listId.Select(s => Guid.Parse(s.ToString())).ToList().
                                    Contains(q.Id)).ToList();
                return products;
            }

            throw new ArgumentNullException("cacheData", "Дынные для Организации не были получены из системы Беллиссимо");
        }

        public ProductDto GetRandomProduct()
        {
            try
            { 
                var cacheData = _cache.GetOrCreate(ProductsCacheKey, GetMenuItems);
                
                var random = new Random();
                // The upper bound of Random.Next is exclusive, so any index from 0 to Count−1 can
                // come out. An empty list makes Next(0, 0) return 0 and the indexing throw, and a
                // null list also throws; both are caught and give null.
                return cacheData[random.Next(0, cacheData.Count)];
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public bool CheckConfig()
        {
           try
            {
                // Both fetches go straight to the endpoints, skipping the cache. Both run even
                // when the first fails, because each result is stored before they are combined.
                // The fetch methods catch their own errors, so false normally means one of them
                // returned null.
                var org = GetOrganizations() != null;
                var menu = GetMenuItems() != null;

                return org && menu;
            }
            catch (Exception e)
            {
                _logger.Error(e, "При провеки настроек для службы Беллиссимо произошел сбой");
                return false;
            }
        }

        public bool UpdateCache()
        {
            try
            {
                // Both keys are removed before either is rebuilt, which is what makes the
                // GetOrCreate calls below fetch again instead of reusing the stored lists.
                _cache.Remove(OrganizationsCacheKey);
                _cache.Remove(ProductsCacheKey);

                // A failed fetch leaves null, so the refresh is then reported as failed.
                var organizations = _cache.GetOrCreate(OrganizationsCacheKey, GetOrganizations);
                var products = _cache.GetOrCreate(ProductsCacheKey, GetMenuItems);
                return organizations != null && products != null;
            }
            catch (Exception e)
            {

                return false;
            }
        }
        #endregion
    }
}
