/*
 * Geometry error that carries a Reason code and turns it into a French message. Its internal
 * constructor lets only this assembly create it.
 */
using System;

namespace BrideLor.Geometry
{
    public class Exception : global::System.Exception
    {
        private Reason _reason;

        internal Exception(Reason reason)
        {
            _reason = reason;
        }
        /// <summary>
        /// Each known reason maps to a fixed text, and any other Reason value yields "?".
        /// </summary>
        public override string Message
        {
            get
            {
                switch (_reason)
                {
                    case Reason.Unknown:
                        return "Erreur inconnue";
                    case Reason.EmptyCollection:
                        return "Opération impossible. La collection est vide. ";
                    case Reason.NoGravityCenter:
                        return "Centre de gravité indéfini";
                    default:
                        return "?";
                }
            }
        }

    }
}
