/*
 * Carries a product's identifier, codes, name and units, with value equality over every field
 * except Units.
 */
using System;

namespace AlraTor.Models
{
    public class ProductDto
    {
        public Guid Id { get; set; }
        public string Ikpu { get; set; }
        public string PackageCode { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }

        public override bool Equals(object obj)
        {
            // Any object that is not a ProductDto casts to null, so the comparison returns false.
            return Equals(obj as ProductDto);
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields that Equals compares, so equal instances always produce
            // equal hash codes.
            return HashCode.Combine(Id, Name, Ikpu, PackageCode);
        }

        private bool Equals(ProductDto that)
        {
            return that != null
                && Equals(Id, that.Id)
                && Ikpu == that.Ikpu
                && PackageCode == that.PackageCode
                && Name == that.Name;
        }
    }
}
