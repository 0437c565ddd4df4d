/*
 * Records which elements of each category were seen, marking single elements or overwriting a
 * whole category.
 */
using System.Collections.Generic;

public interface ISeenItems : IServiceBase {

    bool IsSeen(string category, string element);

    void SetSeenElement(string category, string element);

    void OverwriteSeen(string category, List<string> elements);

    List<string> GetSeenForCategory(string category);
}
