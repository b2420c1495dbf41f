/// <summary>One treasure; id is its kind (6, 7, 3, 5, 4 light the element stones).</summary>
public class Treasure
{
    public int id;
}
