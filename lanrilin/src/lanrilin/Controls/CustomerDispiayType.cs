/*
 * Five display modes with explicit values, from Clear at 0 to Change at 4.
 */
namespace lanrilin.Controls
{
    public enum CustomerDispiayType
    {
        Clear = 0,
        Price = 1,
        Total = 2,
        Recive = 3,
        Change = 4
    }
}
