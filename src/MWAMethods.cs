/*
 * Adds an application under a named IIS site, locally or on the given host, replacing any
 * application already at that path when asked. It sets the pool and protocols only when they are
 * given, sets anonymous and basic authentication for the new path, and saves it all with one
 * commit.
 */
using Microsoft.Web.Administration;

namespace NAntTasks
{
    public static class MWAMethods
    {
        public static void CreateApplication(string host, string websitename, string name, string parentApp, string path, bool enableanonymousauthentication, bool enablebasicauthentication, string apppoolname, string hostusername, string hostpassword, bool replaceExisting, string enabledprotocols)
        {
            // OpenRemote takes no credentials: hostusername and hostpassword stay unused.
            var serverManager = string.IsNullOrEmpty(host) ? new ServerManager() : ServerManager.OpenRemote(host);
            var applications = (serverManager.Sites[websitename] ?? throw new System.Exception("No WebSite " + websitename)).Applications;
            // Doubled slashes are collapsed, so with name "x" a parentApp of "a" gives "/a/x", and
            // an empty or null parentApp gives "/x".
            var applicationPath = ("/" + parentApp + "/").Replace("//", "/") + name;
            if (replaceExisting && applications[applicationPath] != null)
            {
                applications.Remove(applications[applicationPath]);
            }
            var application = applications.Add(applicationPath, path);
            if (apppoolname != null)
            {
                application.ApplicationPoolName = apppoolname;
            }
            if (enabledprotocols != null)
            {
                application.EnabledProtocols = enabledprotocols;
            }
            var configuration = serverManager.GetApplicationHostConfiguration();
            // The location is the site name followed by the application path, such as "Site/a/x",
            // so these settings cover this application only.
            configuration.GetSection("system.webServer/security/authentication/anonymousAuthentication", websitename + applicationPath)["enabled"] = enableanonymousauthentication;
            configuration.GetSection("system.webServer/security/authentication/basicAuthentication", websitename + applicationPath)["enabled"] = enablebasicauthentication;
            serverManager.CommitChanges();
        }
    }
}
