/*
 * A menu node from the JSON menu list. It nests through Groups, and a product's Crusts has the
 * same shape, with its Products read as crust variants.
 */
using System;
using System.Collections.Generic;

namespace AlraTor.Models
{
    internal class Menu 
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string MenuType { get; set; }
        public TranslationProduct Translations { get; set; }
        public int? Price { get; set; }
        public string Image { get; set; }
        public List<Product> Products { get; set; }
        public List<Menu> Groups { get; set; }


    }
}
