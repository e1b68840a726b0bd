/*
 * A Response that also carries a Url string.
 */
using System;

namespace update.Crm.Social
{
    public class Invitation : Response
    {
        public String Url { get; set; }
    }
}
