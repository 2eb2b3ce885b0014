/*
 * Declares plain request-body classes that controllers bind from JSON. Each one carries only the
 * fields a single call needs, mostly artifact keys or database and artifact names plus an action
 * or payload string. They hold no logic, and their property names, including snake_case ones such
 * as artifact_key, are what incoming JSON field names are matched against.
 */
using System;
using System.Net.Http;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using Quest.Reactive;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using RALLEREX.Web.CustomExceptions;
using System.Timers;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using RALLEREX.Web.Util;
using RALLEREX.Web.Data.ClusterDB;
using RALLEREX.Web.Data;
using log4net;
using System.Web;
using Microsoft.AspNetCore.Http;
using MsgPack.Serialization;

namespace RALLEREX.Web.Controllers
{
    public class LogParam
    {
        public string Url { get; set; }
        public string Message { get; set; }
    }

    public class BackgroundTaskParam
    {
        public String TaskID { get; set; }
    }

    public class NotificationParam
    {
        public String NotificationId { get; set; }
    }

    public class ArtifactExecutionParam
    {
        public String artifact_key { get; set; }
        /// <summary>
        /// Script parameters travel as one string rather than as a structured object, as does
        /// schedule_data in UpdateArtifactSchedulesParam.
        /// </summary>
        public String ScriptParams { get; set; }
    }

    public class DorpdownListParam
    {
        public String Key { get; set; }
    }

    public class ArifactAuthenticationParam
    {
        public String artifact_key { get; set; }
        public String auth_data { get; set; }
    }

    public class StopScriptParam
    {
        public String ArtifactKey { get; set; }
    }

    public class UpdateArtifactParam
    {
        public ArtifactInfoDetail Artifact { get; set; }
        public String Action { get; set; }
    }

    public class DropObjectParam
    {
        public string Database { get; set; }
        public string ArtifactName { get; set; }
    }

    public class UpdateArtifactLockParam
    {
        public string Database { get; set; }
        public string ArtifactName { get; set; }
        /// <summary>
        /// LockAction is free text, and nothing in this class limits which values are accepted.
        /// </summary>
        public string LockAction { get; set; }
    }

    public class RenameArtifactParam
    {
        public string ArtifactType { get; set; }
        public string Database { get; set; }
        public string ArtifactName { get; set; }
        public string NewName { get; set; }
    }

    public class UpdateArtifactSchedulesParam
    {
        public string artifact_key { get; set; }
        public string schedule_data { get; set; }
    }

    public class ArtifactRefreshParam
    {
        public string artifact_key { get; set; }
    }
}
