/*
 * Reply payload: a private-send flag and a field map, null until assigned.
 */
using System;
using System.Collections.Generic;

namespace update.Crm.Social
{
    public class Response
    {
        public Boolean SendPrivate { get; set; }

        public IDictionary<String, String> Fields { get; set; }
    }
}
