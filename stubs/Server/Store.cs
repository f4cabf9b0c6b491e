// Stand-in for the DrariRix app's web API: the data it works on. The shipped data.json is read at
// start; changes stay in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Server
{
	public class Data
	{
		public int TokenLifetimeSeconds { get; set; } = 28800;
		public PasswordRules PasswordRules { get; set; } = new PasswordRules();
		public string SpecialChars { get; set; } = "@#?!";
		/// <summary>Trip status code to "italian text|english text".</summary>
		public Dictionary<string, string> Statuses { get; set; } = new Dictionary<string, string>();
		public AppVersion Version { get; set; } = new AppVersion();
		public List<User> Users { get; set; } = new List<User>();
		public List<Warehouse> Warehouses { get; set; } = new List<Warehouse>();
		public List<Trip> Trips { get; set; } = new List<Trip>();
		public List<Message> Messages { get; set; } = new List<Message>();
	}

	public class PasswordRules
	{
		public int ExpireDays { get; set; }
		public int Lastdifferent { get; set; }
		public bool LowerCaseMandatory { get; set; }
		public int MaxLength { get; set; }
		public int MinLength { get; set; }
		public bool NumberMandatory { get; set; }
		public bool SpecialCharMandatory { get; set; }
		public bool UpperCaseMandatory { get; set; }
	}

	public class AppVersion
	{
		public string LastAppVersion { get; set; }
		public int LastAppVersionNumber { get; set; }
		public bool Mandatory { get; set; }
		public DateTime DateUpdate { get; set; }
		/// <summary>"{AppId}" is replaced by the asking app's package name.</summary>
		public string StoreUrl { get; set; }
	}

	public class User
	{
		public int Id { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool MustChangePassword { get; set; }
		public List<string> PasswordHistory { get; set; } = new List<string>();
		public DateTime? PasswordChanged { get; set; }
		public int PasswordRetry { get; set; }
		public DateTime? LastLogin { get; set; }
		public string Lng { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string BusinessName { get; set; }
		public string Address { get; set; }
		public string City { get; set; }
		public string Province { get; set; }
		public string Country { get; set; }
		public string PostalCode { get; set; }
		public string State { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
		public string GroupCode { get; set; }
		public int GroupMode { get; set; }
		public int GroupLevel { get; set; }
		public int IdUserStatus { get; set; }
	}

	public class Warehouse
	{
		public string Code { get; set; }
		public string Description { get; set; }
	}

	public class Trip
	{
		public string WarehouseCode { get; set; }
		public string TripNumber { get; set; }
		public string TrailerPlate { get; set; }
		public string TruckPlate { get; set; }
		public string Status { get; set; }
		/// <summary>Trip day as days from today, so the data file stays current.</summary>
		public int DayOffset { get; set; }
		/// <summary>Expected load time "HH:mm" on the trip day, null when not known.</summary>
		public string LoadTime { get; set; }
	}

	public class Message
	{
		public string Uuid { get; set; }
		public string UserName { get; set; }
		public string Title { get; set; }
		public string ShortText { get; set; }
		public string Text { get; set; }
		public string ImageUrl { get; set; }
		public DateTime? ValidTo { get; set; }
		public string DateInsert { get; set; }
		public DateTime? Read { get; set; }
		public DateTime? ImageViewed { get; set; }
	}

	public class Session
	{
		public string Token { get; set; }
		public string UserName { get; set; }
		public string Lng { get; set; }
		public DateTime Expires { get; set; }
	}

	/// <summary>A gate check the server answered (or refused).</summary>
	public record GateCheck(DateTime Time, string UserName, string WarehouseCode, string TripNumber, string TrailerPlate, string Status);

	/// <summary>A mail the server would have sent (password recovery).</summary>
	public record Mail(DateTime Time, string To, string Subject, string Body);

	public class Store
	{
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

		public Data Data { get; }
		public ConcurrentDictionary<string, Session> Sessions { get; } = new ConcurrentDictionary<string, Session>();
		/// <summary>Last device trace per device id (the posted body).</summary>
		public ConcurrentDictionary<string, JsonNode> Devices { get; } = new ConcurrentDictionary<string, JsonNode>();
		/// <summary>Every statistic received ("Stats" items).</summary>
		public List<JsonNode> Statistics { get; } = new List<JsonNode>();
		/// <summary>Push registration per device id (the posted body).</summary>
		public ConcurrentDictionary<string, JsonNode> Registrations { get; } = new ConcurrentDictionary<string, JsonNode>();
		public List<GateCheck> Checks { get; } = new List<GateCheck>();
		public List<Mail> Outbox { get; } = new List<Mail>();

		public Store(string dataFile)
		{
			Data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), Json);
		}

		/// <summary>The store of a server built by Program.Build.</summary>
		public static Store Of(WebApplication app) => app.Services.GetRequiredService<Store>();

		public User FindUser(string userName) =>
			Data.Users.FirstOrDefault(u => string.Equals(u.UserName, userName?.Trim(), StringComparison.OrdinalIgnoreCase));

		/// <summary>Live session of a bearer token, or null.</summary>
		public Session Live(string token)
		{
			if (token == null || !Sessions.TryGetValue(token, out var s))
				return null;
			if (s.Expires > DateTime.UtcNow)
				return s;
			Sessions.TryRemove(token, out _);
			return null;
		}
	}
}
