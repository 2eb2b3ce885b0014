/*
 * Checks that a signed-in user is an administrator. The requirement acts as its own handler: it
 * fails unauthenticated users and succeeds only when the user has a role claim whose value
 * RoleManager accepts as the ADMIN user role.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using System.Threading.Tasks;
using RALLEREX.Web.Model;


namespace RALLEREX.Web.Filter {
    public class AdminRoleRequirement : AuthorizationHandler<AdminRoleRequirement>, IAuthorizationRequirement {


        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, AdminRoleRequirement requirement) {
            if (!context.User.Identity.IsAuthenticated) {
                context.Fail();
                return Task.CompletedTask;
            }

            // The claim type is the standard role claim URI, the same value as ClaimTypes.Role.
            // One matching claim among several is enough.
            bool hasAdminRole = context.User.HasClaim(claim => claim.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role" && RoleManager.isAdminRole(claim.Value));
            if (hasAdminRole)
                context.Succeed(requirement);
            else {
                context.Fail();
            }
            return Task.CompletedTask;
        }
    }


    public static class RoleManager {
        public static bool isAdminRole(string role) {
            bool isAdmin = false;
            if (!string.IsNullOrEmpty(role)) {
                // OrdinalIgnoreCase lets "admin" or "Admin" pass. A null or empty role never does.
                if (role.Equals(UserRole.ADMIN.ToString(), StringComparison.OrdinalIgnoreCase)) {
                    isAdmin = true;
                }
            }

            return isAdmin;
        }
    }
}
