// Stand-in for the PeanutButter.RandomGenerators package (not served here): the random values
// NinjectKernel's NonContext services and PayMeRestClients' queues ask for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PeanutButter.RandomGenerators
{
    public static class RandomValueGen
    {
        private static readonly Random Random = new Random();

        private static readonly string[] CityNames =
        {
            "Tashkent", "Samarkand", "Bukhara", "Namangan", "Andijan", "Fergana", "Nukus", "Karshi", "Termez", "Khiva"
        };

        public static bool GetRandomBoolean()
        {
            lock (Random) return Random.Next(2) == 1;
        }

        private static int GetRandomInt(int min = 0, int max = 10)
        {
            lock (Random) return Random.Next(min, max + 1);
        }

        public static decimal GetRandomDecimal(decimal min = 0, decimal max = 10)
        {
            double sample;
            lock (Random) sample = Random.NextDouble();
            return Math.Round(min + (max - min) * (decimal)sample, 2);
        }

        public static string GetRandomCityName() => GetRandomFrom(CityNames);

        public static T GetRandomFrom<T>(IEnumerable<T> items)
        {
            var list = items.ToList();
            return list[GetRandomInt(0, list.Count - 1)];
        }

        /// <summary>
        /// A value of the given type: simple types get a random value, lists a few random items,
        /// other classes a new instance whose settable simple properties are random.
        /// </summary>
        public static T GetRandom<T>() => (T)GetRandom(typeof(T));

        private static object GetRandom(Type type)
        {
            if (type == typeof(bool)) return GetRandomBoolean();
            if (type == typeof(int)) return GetRandomInt(0, 1000);
            if (type == typeof(decimal)) return GetRandomDecimal(1, 1000);
            // Any string is one of the ten city names in this stub, unlike PeanutButter, whose
            // random strings are made of random characters.
            if (type == typeof(string)) return GetRandomCityName();
            if (type == typeof(Guid)) return Guid.NewGuid();
            if (type == typeof(DateTime)) return DateTime.Now.AddMinutes(-GetRandomInt(0, 10000));
            if (type.IsEnum) return GetRandomFrom(Enum.GetValues(type).Cast<object>());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                var count = GetRandomInt(1, 5);
                for (var i = 0; i < count; i++) list.Add(GetRandom(type.GetGenericArguments()[0]));
                return list;
            }
            if (type.IsInterface || type.IsAbstract || Nullable.GetUnderlyingType(type) != null) return null;

            var value = Activator.CreateInstance(type, true);
            foreach (var property in type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                var propertyType = property.PropertyType;
                if (propertyType.IsValueType || propertyType == typeof(string))
                    property.SetValue(value, GetRandom(propertyType));
            }
            return value;
        }
    }
}
