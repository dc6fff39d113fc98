using System;

namespace BrideLor.Geometry
{
    /// <summary>
    /// Shares its simple name with System.Exception, so an unqualified Exception inside this
    /// namespace means this type. The message depends only on the reason.
    /// </summary>
    public class Exception : global::System.Exception
    {
        private Reason _reason;

        internal Exception(Reason reason)
        {
            _reason = reason;
        }
        public override string Message
        {
            get
            {
                string message = "";
                // Each reason maps to a fixed French text; any reason not listed falls to the
                // default and reads "?".
                switch (_reason)
                {
                    case Reason.Unknown:
                        return (message + "Erreur inconnue");
                    case Reason.EmptyCollection:
                        return (message + "Opération impossible. La collection est vide. ");
                    case Reason.NoGravityCenter:
                        return message + "Centre de gravité indéfini";
                    default:
                        return message + "?";
                }
            }
        }

    }
}
