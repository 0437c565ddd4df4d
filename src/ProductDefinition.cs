// ProductDefinition: one store product (products.appstore.<id>): its price.
public class ProductDefinition : BaseDefinition
{
    public ProductDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Price = ConvertToNullable<float>(hash["price"]);
    }

    public float? Price { get; private set; }
}
