/*
 * Provides a fixed response that always reports failure while offline, with constant id, revision
 * and error texts.
 */
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base.Mock
{
   public class DummyResponse : IResponse
    {
       /// <summary>
       /// A shared instance, since the object holds no state of its own.
       /// </summary>
       public static readonly IResponse Default = new DummyResponse();

       public bool Ok {
           get => false;
           // All setters discard their value, so every read returns the constant shown regardless
           // of earlier assignments.
           set
           {
           }
       }

       public string Id {
           get => "0";
           set
           {
           }
       }

       public string Rev
       {
           get => "0";
           set
            {
            }
        }

       public string Error
       {
           get => "Dummy error";
           set
            {
            }
        }

       public string Reason
       {
           get => "Dummy reason";
           set
            {
            }
        }

       public bool Deleted => false;
       /// <summary>
       /// Reports Offline as true, and Ok is always false, so callers can treat this response as an
       /// unreachable store.
       /// </summary>
       public bool Offline => true;
    }
}
