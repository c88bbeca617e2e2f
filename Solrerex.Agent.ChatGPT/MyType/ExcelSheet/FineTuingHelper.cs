/*
 * Turns fine-tuning requests into calls on ChatGPTFineTuning and packs each outcome into a
 * FineTuningReponse instead of throwing. Every request method builds a new OpenAIClient from the
 * given key, so no client is kept between calls. Job results travel in AllFineTuneJob, and file
 * operations wrap their results in a FineTuneJob so they fit the same list. Exceptions reaching a
 * method's outer catch are logged and reported through EC and ErrorMessage, with EC 3 for
 * HttpRequestException and 4 for any other exception. AppPath should be set before
 * UploadFineTuneFile, since it fixes the shared folder where the JSONL files are written.
 */
using Solrerex.Agent.ChatGPT;
using Solrerex.Common.Log;
using Solrerex.SignalR.Protocol.QA;
using System.Text;
using OpenAI;
using OpenAI.FineTuning;

namespace Solrerex.MyType.ExcelSheet
{
    class FineTuingHelper
    {

        /// <summary>
        /// Save folder for the JSONL files written by UploadFineTuneFile; static, so shared by
        /// every instance, and empty until AppPath is set, in which case Path.Combine puts files in
        /// the current directory.
        /// </summary>
        static string mJSONDataSavePath = "";
        internal List<OneFinetuningMessage> multiFinetuningDataset;

        /// <summary>
        /// Write-only: a base folder such as C:\App becomes C:\App\Data, which is created if
        /// missing and then stored; if that fails the error is logged and the previous save folder
        /// is kept.
        /// </summary>
        internal static string AppPath
        {
            set
            {
                try
                {
                    string path = Path.Combine(value, "Data");

                    if (!Path.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    
                    mJSONDataSavePath = path;
                }
                catch (Exception ex)
                {
                    CommonLog.WriteAppErrorLog(ex);
                }
            }
        }


        /// <summary>
        /// Writes the JSON text to a new .jsonl file, uploads it, and returns the uploaded file's
        /// Id and Status; chatGPTModelName is not used, so no job is started here.
        /// </summary>
        internal async Task<FineTuningReponse> UploadFineTuneFile(string OpenKey, string chatGPTModelName, string JsonData)
        {
            FineTuningReponse ReadDataReponse = new FineTuningReponse();
            try
            {
                var OpenAIClient1 = new OpenAIClient(OpenKey);

                // The name is the local time down to milliseconds, digits only, so two uploads in
                // the same millisecond map to one file name.
                var jsonFileName = Path.Combine(mJSONDataSavePath, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jsonl");

                // WriteAllTextAsync writes the text unchanged and overwrites any existing file of
                // that name.
                await File.WriteAllTextAsync(jsonFileName, JsonData);

                var TestTrainData = await ChatGPTFineTuning.CreateTestTrainingDataAsync(OpenAIClient1, jsonFileName);

                List<FineTuneJob> job1 = new List<FineTuneJob>();
                // The file's Id and Status are wrapped in a FineTuneJob with every other argument
                // empty, zero or null, so file results travel in the same AllFineTuneJob list as
                // job results.
                var Job = new FineTuneJob(TestTrainData.Id,"","",0,"","",null,TestTrainData.Status,"","");

                job1.Add(Job);
                ReadDataReponse.AllFineTuneJob = job1;

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }

        /// <summary>
        /// JobId is passed on as a file id, so this reports an uploaded file's Id and Status,
        /// wrapped the same way as in UploadFineTuneFile.
        /// </summary>
        internal async Task<FineTuningReponse> RetrieveFineTuneFileInfo(string OpenKey, string JobId)
        {

            FineTuningReponse ReadDataReponse = new FineTuningReponse();

            try
            {


                var OpenAIClient1 = new OpenAIClient(OpenKey);

                
                var TestTrainData = await ChatGPTFineTuning.RetrieveFineTuneFileInfo(OpenAIClient1, JobId);

                List<FineTuneJob> job1 = new List<FineTuneJob>();
                var Job = new FineTuneJob(TestTrainData.Id, "", "", 0, "", "", null, TestTrainData.Status, "", "");

                job1.Add(Job);
                ReadDataReponse.AllFineTuneJob = job1;

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }


        internal async Task<FineTuningReponse> DeleteFineTuneFile(string OpenKey, string JobId)
        {

            FineTuningReponse ReadDataReponse = new FineTuningReponse();

            try
            {


                var OpenAIClient1 = new OpenAIClient(OpenKey);


                var isSucces = await ChatGPTFineTuning.DeleteFineTuneFile(OpenAIClient1, JobId);

                List<FineTuneJob> job1 = new List<FineTuneJob>();
                // The id goes back as the first argument and the delete result, as the text "True"
                // or "False", as the ninth; the eighth argument, which carries the file status in
                // the other file methods, is empty.
                var Job = new FineTuneJob(JobId, "", "", 0, "", "", null, "", isSucces.ToString(), "");

                job1.Add(Job);
                ReadDataReponse.AllFineTuneJob = job1;

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }


        /// <summary>
        /// Starts a job on the given base model from an already uploaded file id and returns the
        /// created job as the only list entry.
        /// </summary>
        internal async Task<FineTuningReponse> CreateFineTuneJob(string OpenKey, string chatGPTModelName, string fileID)
        {
            FineTuningReponse ReadDataReponse = new FineTuningReponse();
            try
            {
                var OpenAIClient1 = new OpenAIClient(OpenKey);

                var Job = await ChatGPTFineTuning.CreateFineTuneJob(OpenAIClient1, chatGPTModelName, fileID);

                List <FineTuneJob> job1 = new List<FineTuneJob>();

                job1.Add(Job);
                ReadDataReponse.AllFineTuneJob = job1;

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }

        /// <summary>
        /// Needs two service calls: GetFineTuneJob finds the job by id in the job list, then its
        /// current state is fetched.
        /// </summary>
        internal async Task<FineTuningReponse> RetrieveFineTuneJobInfo(string OpenKey, string JobId)
        {

            FineTuningReponse ReadDataReponse = new FineTuningReponse();

            try
            {


                var OpenAIClient1 = new OpenAIClient(OpenKey);

                // If no listed job has that id this is null and null is passed on; any exception
                // from the retrieve call is reported through EC.
                var tempJobInfoData = await GetFineTuneJob(OpenAIClient1, JobId);

                var Job = await ChatGPTFineTuning.RetrieveFineTuneJobInfo(OpenAIClient1, tempJobInfoData);

                List<FineTuneJob> job1 = new List<FineTuneJob>();

                job1.Add(Job);
                ReadDataReponse.AllFineTuneJob = job1;

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }


        /// <summary>
        /// Returns all listed jobs and also cancels each job still "pending" that was created more
        /// than two days ago.
        /// </summary>
        internal async  Task<FineTuningReponse> RetrieveAllFineTuneJobInfo(string OpenKey)
        {

            FineTuningReponse ReadDataReponse = new FineTuningReponse();

            try
            {
                var OpenAIClient1 = new OpenAIClient(OpenKey);

                var JobListInfo = await ChatGPTFineTuning.RetrieveAllFineTuneJobInfo(OpenAIClient1);

                // The list is assigned before the cancel loop, so returned entries keep the status
                // they had before any cancel.
                ReadDataReponse.AllFineTuneJob = JobListInfo;

                if (JobListInfo.Count > 0)
                {
                    foreach (var job in JobListInfo)
                    {
                        try
                        {
                            if (job.Status == "pending")
                            {
                                // Age is DateTime.Now minus CreatedAt in days: created 50 hours
                                // ago gives about 2.08 and is cancelled, 47 hours gives about 1.96
                                // and is kept.
                                if ((DateTime.Now - job.CreatedAt).TotalDays > 2)
                                {
                                    await ChatGPTFineTuning.CancelFineTuneJob(OpenAIClient1, job.Id);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed cancel is logged and the loop moves on, so one job cannot
                            // stop the rest or change EC.
                            CommonLog.WriteAppErrorLog(ex);
                        }
                    }
               
                }

            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }

        /// <summary>
        /// Sends the cancel request through ChatGPTFineTuning.DeleteFineTuneJob; on success
        /// AllFineTuneJob is left unset and no job data comes back.
        /// </summary>
        internal async Task<FineTuningReponse> DeleteFineTuneJob(string OpenKey, string JobId)
        {
            FineTuningReponse ReadDataReponse = new FineTuningReponse();
            try
            {
                var OpenAIClient1 = new OpenAIClient(OpenKey);
                await ChatGPTFineTuning.DeleteFineTuneJob(OpenAIClient1, JobId);
            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }

        /// <summary>
        /// Deletes a fine-tuned model by id, and only when that returned true and fileID is
        /// non-empty also requests deletion of that training file.
        /// </summary>
        internal async Task<FineTuningReponse> DeleteModel(string OpenKey, string modelName, string fileID)
        {
            FineTuningReponse ReadDataReponse = new FineTuningReponse();
            try
            {
                var OpenAIClient1 = new OpenAIClient(OpenKey);

                var result = await ChatGPTFineTuning.DeleteFineTunedModel(OpenAIClient1, modelName);

                if (result && fileID != "")
                {
                    ChatGPTFineTuning.DeleteFineTuneFile(OpenAIClient1, fileID);
                }

                // EC becomes 99999 when the model delete returned true and 0 otherwise, which
                // includes the case where no deletable model matched modelName.
                ReadDataReponse.EC = result ? 99999 : 0;
            }
            catch (HttpRequestException ReqEx)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：" + ReqEx.Message;
                ReadDataReponse.EC = 3;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ReqEx);
            }
            catch (Exception ex)
            {
                string ErrorMessage = "来自代理服务器向 ChatGPT 请求失败原因：-" + ex.Message;
                ReadDataReponse.EC = 4;
                ReadDataReponse.ErrorMessage = ErrorMessage;
                CommonLog.WriteAppErrorLog(ex);

            }

            return ReadDataReponse;
        }




        /// <summary>
        /// Encoding.Unicode writes UTF-16 little-endian bytes, and the stream's Position is left at
        /// the end after the write, so a reader has to seek to 0 first.
        /// </summary>
        Stream GetStream(string json)
        {
            MemoryStream ms = new MemoryStream();
            byte[] buffer = Encoding.Unicode.GetBytes(json);
            ms.Write(buffer, 0, buffer.Length);
            ms.Flush();
            return ms;
        }

        /// <summary>
        /// Searches the result of one listing call in order and returns the first job whose Id
        /// equals JobId exactly, or null when none does.
        /// </summary>
        static async Task<FineTuneJob?> GetFineTuneJob(OpenAIClient api, string JobId)
        {
            var finetunes = await ChatGPTFineTuning.ListFineTuneJobs(api);

            FineTuneJob FineTuneInfo = null;

            foreach (var FineTuneJob1 in finetunes)
            {
                if (FineTuneJob1.Id == JobId)
                {
                    FineTuneInfo = FineTuneJob1;
                    break;
                }

            }

            return FineTuneInfo;
        }
    }

}
