// Shop category ids (the ids of Constants.MarketCategories, with the treasures of the currencies).
namespace Common.Models
{
    public static class MarketCategories
    {
        public const string Buildings = "buildings";
        public const string Dragons = "eggs";
        public const string Habitats = "habitats";
        public const string Treasures = "treasures";
    }
}
