/*
 * Contract for id lookups of organizations and products, a random product, a configuration check
 * and a cache refresh.
 */
using AlraTor.Models;

namespace AlraTor
{
    public interface IIxtanoClient
    {
        OrganizationDto GetOrganization(object id );
        ProductDto GetProduct(object id);
        bool CheckConfig();
        bool UpdateCache();
        ProductDto GetRandomProduct();
    }
}
