/*
 * Lists license kinds; PERPETUAL shares PERMANENT's value of zero, so the two compare equal.
 */
namespace RALLEREX.Web.Model
{
   public  enum LicenseType
    {
         PERMANENT,
         PERPETUAL = PERMANENT,
         TERM,
         SYSDATETRIAL,
         DATEDTRIAL,
         INVALID,
    }
}
