/*
 * Wraps a finished UnityWebRequest so callers can read its error flags, status code and body text.
 * It also gives API response types a shared base that holds one such wrapper.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;


[Serializable]
public class UnityWebResponse
{
	protected UnityWebRequest webRequest;


	/// <summary>
	/// Rejects a request that is still in flight, so every getter reads final values; a plain
	/// Exception is thrown when isDone is false.
	/// </summary>
	public UnityWebResponse(UnityWebRequest processedWebRequest)
	{
		if(!processedWebRequest.isDone)
		{
			throw new System.Exception("Web request has to be processed (isDone)");
		}

		webRequest = processedWebRequest;
	}


	public bool IsHttpError()
	{
		return webRequest.isHttpError;
	}


	public bool IsNetworkError()
	{
		return webRequest.isNetworkError;
	}


	public long GetResponseCode()
	{
		return webRequest.responseCode;
	}
	

	public string GetResponseText()
	{
		return webRequest.downloadHandler.text;
	}
}


public abstract class AbstractDojoCloudAPIResponse
{
	protected UnityWebResponse webResponse;


	public AbstractDojoCloudAPIResponse(UnityWebResponse webResponse)
	{
		this.webResponse = webResponse;
	}


	public UnityWebResponse GetResponse()
	{
		return webResponse;
	}
}
