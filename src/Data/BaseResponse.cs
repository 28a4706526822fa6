/*
 * Response envelope holding two code strings, a message text and an untyped data payload.
 */
using System.Web;

namespace CyriVio.Data
{
    public class BaseResponse
    {
        public string return_code;
        public string return_msg;
        public string returncode;
        public object data;

    }
}
