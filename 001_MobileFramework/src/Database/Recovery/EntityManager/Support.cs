/*
 * Builds WHERE-clause text. Example: And("a=1", "b=2") gives "a=1 AND b=2", and Where of a blank
 * string gives "".
 */
using System;



namespace MobileFramework.Database.Recovery.EntityManager
{
    public class Support
    {
        public String And(String where, String condition)
        {
            if (String.IsNullOrWhiteSpace(where))
                return condition;
            return $"{where} AND {condition}";
        }

        public String Where(String where)
        {
            if (String.IsNullOrWhiteSpace(where))
                return "";
            return $" WHERE {where}";
        }
    }
}
