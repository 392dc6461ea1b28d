/*
 * Declares a parameterless void delegate type for events that carry no data.
 */
namespace FenriVo
{
    public delegate void EmptyEventHandler();
}
