/*
 * One menu product as deserialized from the menu JSON. IxtanoClient keeps Id, Name, Barcode, Units
 * and the string form of ClassCode. It also expands Crusts, a Menu whose Products are added as
 * separate products.
 */
using System;

namespace AlraTor.Models
{
    internal class Product 
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public Guid ParentGroup { get; set; }
        public string Type { get; set; }
        public string OrderItemType { get; set; }
        public object ClassCode { get; set; }
        public string Barcode { get; set; }
        public string Units { get; set; }
        public int Price { get; set; }
        public Guid ProductId { get; set; }
        public TranslationProduct Translations { get; set; }
        public string Image { get; set; }
        public string Image2 { get; set; }
        public string ImagePng { get; set; }
        public Menu Crusts { get; set; }
        public object Toppings { get; set; }
        public object Halfs { get; set; }
    }
}
