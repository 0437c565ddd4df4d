// Dragon book: the dragon ids listed on the left and right page of one spread.
using System.Collections.Generic;

public class SpreadViewModel
{
    public List<string> leftPageData = new List<string>();
    public List<string> rightPageData = new List<string>();
}
