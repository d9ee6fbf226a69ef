/*
 * Byte-backed enums for order direction and order lifecycle status values.
 */
namespace Scalper
{
    public enum OrderType : byte { BUY, SELL };
    public enum OrderStatus : byte { Executed, Active, Canceled };
    
}
