/*
 * Reports a conversion failure as an exception whose text comes from a Reason value. The
 * constructor stores the value, and the Message override turns it into fixed French text after a
 * prefix that every message shares, whatever the reason.
 */
using System;

namespace BrideLor.CoordinateConverter
{
    public class Exception : System.Exception
    {
        Reason _reason;
        public Exception(Reason Reason)
        {
            _reason = Reason;
        }

        public override string Message
        {
            get
            {
                string baseString = "Une erreur est survenue lors du chargement du fichier Shapefile : ";
                switch (_reason)
                {
                    case Reason.ConvertionImpossibleOuNonImplementee:
                        return baseString + "Convertion impossible ou non implémentée";
                    case Reason.ConvertionSimpleImpossible:
                        return baseString + "Conversion simple impossible";
                    case Reason.ErreurAlgoIGN:
                        return baseString + "Une erreur s'est produite dans l'execution des algorithmes de l'IGN";
                    case Reason.ErreurDeConversion:
                        return baseString + "Erreur de conversion";
                    case Reason.ConvertionImpossibleSystemesDifferents:
                        return baseString + "conversion impossible avec cette méthode pour des systèmes géodésiques différents";
                    // Any Reason value without its own case gets the shared prefix followed by
                    // "?". This includes an integer cast to Reason that matches no named member.
                    default:
                        return baseString+"?";
                }
            }
        }
    }
}
