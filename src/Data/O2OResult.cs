/*
 * Empty class with no members, so its instances carry no data.
 */
using System.Web;

namespace CyriVio.Data
{
    public class O2OResult
    {
    }
}
