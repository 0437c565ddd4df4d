// Facebook payments price point (a price offered for a web purchase).
public class PricepointVO
{
}
