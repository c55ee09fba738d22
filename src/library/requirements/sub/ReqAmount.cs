/*
 * Parses an amount condition. FromJSON reads "type" and returns ReqAmountFixed for "fixed" or
 * ReqAmountInterval for "interval". Each of these stores the type string through the base
 * constructor before reading its own keys.
 */
using System;
using library.requirements.sub.reqAmount;
using utils.SimpleJSON;

namespace library.requirements.sub
{
    public abstract class ReqAmount
    {
        public readonly string Type;

        public abstract ReqAmountType GetReqAmountType();

        public ReqAmount(JSONNode config)
        {
            Type = config["type"].Value;
        }
        
        public static ReqAmount FromJSON(JSONNode config)
        {
            string val = config["type"].Value;
            
            switch (val)
            {
                case "fixed": return new ReqAmountFixed(config);
                case "interval": return new ReqAmountInterval(config);
                
                // Any other type throws, with the serialized node text included in the message.
                default:
                    throw new Exception($"Ignore unssuported type: {val} in `{(string) config}`");
            }
        }
    }
}
