// A stand-in for the tracking API's data: kept in memory, loaded at start from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GarvaVia.Api
{
    public class Account
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
    }

    public class Category
    {
        public int Id { get; set; }
        public string Category1 { get; set; }
        public string Notes { get; set; }
        public string Status { get; set; }
        public DateTime Create_Date { get; set; }
    }

    public class Center
    {
        public int Id { get; set; }
        public string Center_email { get; set; }
        public string center_Name { get; set; }
        public string Center_Address { get; set; }
        public string Center_Mobile { get; set; }
        public string Payment { get; set; }
        public string Responsible_Person { get; set; }
        public int Center_Category { get; set; }
        public string Notes { get; set; }
        public string Status { get; set; }
        public DateTime Create_Date { get; set; }
        public decimal Total_Paid { get; set; }
        public decimal Remain { get; set; }
    }

    public class Service
    {
        public int Id { get; set; }
        public string Service_Name { get; set; }
        public string Service_Notes { get; set; }
        public string Status { get; set; }
        public decimal Service_Price { get; set; }
        public int centerId { get; set; }
    }

    public class Request
    {
        public int Id { get; set; }
        public string Request_Number { get; set; }
        public int centerId { get; set; }
        public int Requested_Service_ID { get; set; }
        public string Requested_Service_Name { get; set; }
        public string ClientName { get; set; }
        public DateTime Request_Create_Date { get; set; }
        public string Request_Current_Status { get; set; }
    }

    public class RequestStatus
    {
        public int Client_Request { get; set; }
        public string Service_Status { get; set; }
        public string Status_Details { get; set; }
        public DateTime Create_Date { get; set; }
    }

    public class Link
    {
        public int Id { get; set; }
        public string Link_Name { get; set; }
        public string Link_URL { get; set; }
        public string Notes { get; set; }
    }

    public class Khadma
    {
        public int Id { get; set; }
        public string Khedma_url { get; set; }
        public string Khedma_Name { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>
    /// All the API's data. Every reply is computed from it, under its lock.
    /// </summary>
    public class Store
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Category> Categories { get; set; } = new List<Category>();
        public List<Center> Centers { get; set; } = new List<Center>();
        public List<Service> Services { get; set; } = new List<Service>();
        public List<Request> Requests { get; set; } = new List<Request>();
        public List<RequestStatus> Statuses { get; set; } = new List<RequestStatus>();
        public List<Link> Links { get; set; } = new List<Link>();
        public List<Khadma> Khadmat { get; set; } = new List<Khadma>();

        public static Store Load(string path)
        {
            return JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
        }
    }
}
