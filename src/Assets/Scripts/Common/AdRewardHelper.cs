/*
 * Turns reward files found in the app's persistent data folder into service requests, and queues a
 * dialog for received rewards. CheckRewards reads each file, parses its content into key/value
 * pairs and passes referrer, reward and sig to MakeRequest. MakeRequest runs the AdReward service
 * call and deletes the file once that call completes. A file that fails to read or parse is
 * deleted and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Common
{
    public class AdRewardHelper : ServiceBase, IAdReward
    {
        private AJSValue _resources;
        private AJSValue _items;

        public AdRewardHelper() : base(null)
        {
        }

        public void CheckRewards()
        {
            // Only files directly in the folder whose names start with reward_ are picked up;
            // subfolders are not searched.
            string[] rewardFiles = Directory.GetFiles(Application.persistentDataPath, "reward_*", SearchOption.TopDirectoryOnly);
            if (!rewardFiles.Any()) return;

            DebugLogs.D.Log("AdReward", "AdReward - rewardFiles: " + string.Join(", ", rewardFiles));

            foreach (string rewardFile in rewardFiles)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();

                try
                {
                    String fileContent;
                    using (StreamReader reader = new StreamReader(rewardFile))
                    {
                        fileContent = reader.ReadToEnd();
                    }

                    DebugLogs.D.Log("AdReward", "file content: " + fileContent);
                    Dictionary<string, string> fileValues = HTTP.URL.KeyValue(fileContent);

                    // A missing referrer becomes unspecified, while a missing reward or sig is
                    // sent as an empty string rather than failing the file.
                    string referrer = fileValues.ContainsKey("referrer") ? fileValues["referrer"] : "unspecified";
                    string reward = fileValues.ContainsKey("reward") ? fileValues["reward"] : String.Empty;
                    string sig = fileValues.ContainsKey("sig") ? fileValues["sig"] : String.Empty;

                    parameters.Add("referrer", referrer);
                    parameters.Add("reward", reward);
                    parameters.Add("sig", sig);
                }
                catch (Exception e)
                {
                    DebugLogs.D.LogException("Services", e);
                    File.Delete(rewardFile);
                    // Rethrowing ends the loop, so files after a bad one stay on disk until the
                    // next call.
                    throw;
                }

                MakeRequest(parameters, rewardFile);
            }
        }

        private void MakeRequest(Dictionary<string, string> parameters, string rewardFile)
        {
            AServiceCall serviceCall = Use<IServiceExecutor>().Execute(CustomService.AdReward, parameters);

            // Declared as null first so the lambda can refer to itself and unsubscribe, keeping
            // the handler from running more than once per call.
            Action<ATask> onComplete = null;
            onComplete = (task) =>
            {
                serviceCall.OnComplete -= onComplete;
                // The file is deleted whether or not the response carries an error.
                File.Delete(rewardFile);

                // The following is required. Just because we receive success doesn't mean success
                AJSValue response = serviceCall.Data;
                bool hasError = response.IsObject && response.HasProperty("error_code");
                if (hasError)
                {
                    string errorMessage = response.HasProperty("message") ? response["message"].AsString : String.Empty;
                    DebugLogs.D.LogWarning("AdReward", "AdReward Response error_code: " + response["error_code"].AsString + ". message: " + errorMessage);
                }
                else
                {
                    DebugLogs.D.Log("AdReward", "AdReward request completed sucessful");
                }
            };
            serviceCall.OnComplete += onComplete;
        }

        public void EnqueueRewardWindow(ReceivedRewardsData receivedRewardsData)
        {
            GuiManager.I.ShowDialog<DialogQuestCompleteMediator>(null, null, ShowMethod.Queued, (dialog) =>
            {
                dialog.InitAdRewardReciever(receivedRewardsData);
            });
        }
    }
}
