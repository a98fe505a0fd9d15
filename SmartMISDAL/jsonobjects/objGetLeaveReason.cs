/*
 * Empty class with no members; Newtonsoft.Json writes it as {}.
 */
namespace SmartMISDAL.jsonobjects
{
    public class objGetLeaveReason
    { 
    }
}
