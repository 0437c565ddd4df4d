// ProductsTableDefinition: the store products table (products.appstore): each product with its price.
using System.Collections.Generic;

public class ProductsTableDefinition : BaseDefinition
{
    public ProductsTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Products = new Dictionary<string, ProductDefinition>();
        foreach (var id in hash.GetPropertyNames())
            Products[id] = generator.GenerateDefinition<ProductDefinition>(id, hash[id]);
    }

    public Dictionary<string, ProductDefinition> Products { get; private set; }

    /// <summary>The store product id of a shop type id (the table is keyed by type id), or null when the store has no such product.</summary>
    public string this[string typeId]
    {
        get { return Products.ContainsKey(typeId) ? typeId : null; }
    }

    /// <summary>The product's price, or null for an unknown product.</summary>
    public float? GetItemCostByProductId(string productId)
    {
        return Products.ContainsKey(productId) ? Products[productId].Price : null;
    }

    /// <summary>The product sold on Facebook under this product id, or null for an unknown product.</summary>
    public ProductDefinition GetFbProduct(string productId)
    {
        ProductDefinition product;
        return Products.TryGetValue(productId, out product) ? product : null;
    }

    /// <summary>The analytics event name for a product: "&lt;kind&gt;_&lt;product id&gt;".</summary>
    public string GetEventStrProductIAP(string productId, string kind)
    {
        return kind + "_" + productId;
    }
}
