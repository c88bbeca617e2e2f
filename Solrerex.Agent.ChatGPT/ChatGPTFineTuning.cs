/*
 * Thin static wrappers over the OpenAI client's files, fine-tuning and models endpoints: each
 * method takes a ready OpenAIClient and forwards one or a few calls, keeping no state between
 * them. Fine-tuning takes two steps in order: upload a training file with purpose "fine-tune",
 * then create a job from the returned file id and a base model name. The two streaming methods
 * chain upload, job creation, event streaming and file deletion in a single call.
 */
using Solrerex.Common.Log;
using System;
using System.Security.Cryptography;
using OpenAI;
using OpenAI.Files;
using OpenAI.FineTuning;
using System.Collections.Generic;

namespace Solrerex.Agent.ChatGPT
{
    class ChatGPTFineTuning
    {



        //创建微调任务数据
        public static async Task<FineTuneJob> CreateFineTuneJob(OpenAIClient OpenAIClient1, string chatGPTModelName, string FileID)
        {
            // Only the file id and the base model name go into the request; the id must come from
            // an earlier "fine-tune" upload such as CreateTestTrainingDataAsync.
            CreateFineTuneJobRequest createRequest = new CreateFineTuneJobRequest(
                FileID,            //单个文件ID即可
                chatGPTModelName
            );


            // The returned job shows its state at creation; later progress has to be read again
            // through RetrieveFineTuneJobInfo.
            var job = await OpenAIClient1.FineTuningEndpoint.CreateFineTuneJobAsync(createRequest);
            return job;
        }

        /// <summary>
        /// Uploads the local file at the given path with purpose "fine-tune"; the returned
        /// FileData's Id is what CreateFineTuneJob takes.
        /// </summary>
        internal static async Task<FileData> CreateTestTrainingDataAsync(OpenAIClient OpenAIClient1, string JsonFile)
        {          
             var trainFileInfo = await OpenAIClient1.FilesEndpoint.UploadFileAsync(JsonFile, "fine-tune");              
            return trainFileInfo;
        }

        /// <summary>
        /// Looks up an uploaded file by file id, not job id, and returns its metadata including
        /// Status.
        /// </summary>
        internal static async Task<FileData> RetrieveFineTuneFileInfo(OpenAIClient OpenAIClient1, string FileID)
        {          
             var trainFileInfo = await OpenAIClient1.FilesEndpoint.GetFileInfoAsync(FileID);
             
            return trainFileInfo;
        }

        internal static async Task<bool> DeleteFineTuneFile(OpenAIClient OpenAIClient1, string FileID)
        {
            var isSucccess = await OpenAIClient1.FilesEndpoint.DeleteFileAsync(FileID);
            return isSucccess;
        }


        //列出微调任务清单
        public static async Task<IReadOnlyList<FineTuneJob>> ListFineTuneJobs(OpenAIClient OpenAIClient1)
        {
            var finetunes = await OpenAIClient1.FineTuningEndpoint.ListFineTuneJobsAsync();
            return finetunes;
        }

        //查询全部微调任务的详细信息数据
        public static async Task<List<FineTuneJob>> RetrieveAllFineTuneJobInfo(OpenAIClient OpenAIClient1)
        {
            // Same single listing call as ListFineTuneJobs; the loop copies the read-only result
            // into a List<FineTuneJob>, the type the helper assigns to AllFineTuneJob.
            var finetunes = await OpenAIClient1.FineTuningEndpoint.ListFineTuneJobsAsync();

            List<FineTuneJob>  finetunesResult = new List<FineTuneJob>();

            //首先找到现存的全部微调历史数据
            foreach (var FineTuneJob1 in finetunes)
            {
                finetunesResult .Add(FineTuneJob1);
            }

            return finetunesResult;
        }

        public static async Task<FineTuneJob> RetrieveFineTuneJobInfo(OpenAIClient OpenAIClient1, FineTuneJob FineTuneJob1)
        {

            // The whole FineTuneJob object is passed back to fetch its current state, so the
            // caller must already hold one; the helper first finds it by id.
            var fineTuneJob = await OpenAIClient1.FineTuningEndpoint.RetrieveFineTuneJobInfoAsync(FineTuneJob1);
            return fineTuneJob;
        }

        //列出微调任务的当前操作和状态变化
        public static async Task ListFineTuneEvents(OpenAIClient OpenAIClient1)
        {
            var finetunes = await OpenAIClient1.FineTuningEndpoint.ListFineTuneJobsAsync();


            //首先找到现存的全部微调历史数据
            foreach (var FineTuneJob1 in finetunes)
            {
                // Jobs with status "cancelled" are skipped; every other job gets its own events
                // request, in list order.
                if (FineTuneJob1.Status != "cancelled")
                {
                    var events = await OpenAIClient1.FineTuningEndpoint.ListFineTuneEventsAsync(FineTuneJob1);
                    foreach (var @event in events)
                    {
                    }
                }

            }
        }

        // 取消微调任务
        public static async Task CancelFineTuneJob(OpenAIClient OpenAIClient1, string jobId)
        {
            // The endpoint's bool result stays in a local and is not returned, so the Task carries
            // no success value.
            var isSuccess = await OpenAIClient1.FineTuningEndpoint.CancelFineTuneJobAsync(jobId);
        }


        //删除微调任务记录
        public static async Task DeleteFineTuneJob(OpenAIClient OpenAIClient1, string jobID)
        {
            // Sends the same cancel request as CancelFineTuneJob for the given id and returns no
            // value.
            var isSuccess = await OpenAIClient1.FineTuningEndpoint.CancelFineTuneJobAsync(jobID);
        }


        // 创建微调任务, 并且查看相应的输出返回参数
        public static async Task StreamFineTuneEvents(OpenAIClient OpenAIClient1, string JsonFile)
        {
            // One call runs upload, job creation on the fixed base model "gpt-3.5-turbo", a state
            // fetch, event streaming, a refresh and deletion of the uploaded file.
            var fileData = await CreateTestTrainingDataAsync(OpenAIClient1, JsonFile);

            var createRequest = new CreateFineTuneJobRequest(fileData.Id, "gpt-3.5-turbo");
            var job = await OpenAIClient1.FineTuningEndpoint.CreateFineTuneJobAsync(createRequest);

            var fineTuneJob = await OpenAIClient1.FineTuningEndpoint.RetrieveFineTuneJobInfoAsync(job);
            var cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // The first event cancels the token and the resulting TaskCanceledException is
                // caught; other exceptions are caught too, so the refresh and file deletion are
                // still reached.
                await OpenAIClient1.FineTuningEndpoint.StreamFineTuneEventsAsync(
                    fineTuneJob,
                    fineTuneEvent =>
                    {
                        // Cancel the streaming task since this is just a basic demo.
                        cancellationTokenSource.Cancel();
                    },
                    true,
                    cancellationTokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                // Our intentional cancellation exception is expected to happen
            }
            catch (Exception e)
            {
                // Catch other exceptions here
            }

            var updatedFineTuneJob = await OpenAIClient1.FineTuningEndpoint.RetrieveFineTuneJobInfoAsync(fineTuneJob);
            var deleteFileResult = await OpenAIClient1.FilesEndpoint.DeleteFileAsync(fileData);
        }

        public static async Task StreamFineTuneEventsEnumerable(OpenAIClient OpenAIClient1, string JsonFile)
        {
            var fileData = await CreateTestTrainingDataAsync(OpenAIClient1, JsonFile);

            var createRequest = new CreateFineTuneJobRequest(fileData.Id, "gpt-3.5-turbo");
            var job = await OpenAIClient1.FineTuningEndpoint.CreateFineTuneJobAsync(createRequest);

            var fineTuneJob = await OpenAIClient1.FineTuningEndpoint.RetrieveFineTuneJobInfoAsync(job);
            var cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Same cycle as StreamFineTuneEvents, but events are pulled with await foreach;
                // cancelling in the loop body ends the enumeration after the first event.
                await foreach (var fineTuneEvent in OpenAIClient1.FineTuningEndpoint.StreamFineTuneEventsEnumerableAsync(fineTuneJob, cancellationToken: cancellationTokenSource.Token))
                {
                    // Cancel the streaming task since this is just a basic demo.
                    cancellationTokenSource.Cancel();
                }
            }
            catch (TaskCanceledException)
            {
                // Our intentional cancellation exception is expected to happen
            }
            catch (Exception e)
            {
                // Catch other exceptions here
            }

            var updatedFineTuneJob = await OpenAIClient1.FineTuningEndpoint.RetrieveFineTuneJobInfoAsync(fineTuneJob);
            var deleteFileResult = await OpenAIClient1.FilesEndpoint.DeleteFileAsync(fileData);
        }



        /// <summary>
        /// Returns the delete endpoint's result for the first model whose id equals modelName
        /// exactly, or false when no deletable model matches.
        /// </summary>
        public static async Task<bool> DeleteFineTunedModel(OpenAIClient OpenAIClient1, string modelName)
        {
            bool result = false;
            var models  = await OpenAIClient1.ModelsEndpoint.GetModelsAsync();
            foreach (var modelItem in models)
            {
                try
                {
                    // Models whose OwnedBy contains "openai" or "system" are skipped before the id
                    // test, so such a model is never deleted even if named.
                    if (modelItem.OwnedBy.Contains("openai") || modelItem.OwnedBy.Contains("system"))
                        continue;
                    if (modelItem.Id == modelName)
                    {
                        result = await OpenAIClient1.ModelsEndpoint.DeleteFineTuneModelAsync(modelItem);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one model, including in the delete call, is logged and the
                    // scan continues, leaving result false.
                    CommonLog.WriteAppErrorLog(ex);
                }
            }
            return result;
        }
    }
}
