/*
 * Plain record pairing an employee's numeric id with join date and designation.
 */
using System;

namespace SmartMISDAL
{
    public class Employee
    {
        public int EmpId { get; set; }
        public DateTime JoinDate { get; set; }
        public string Designation { get; set; }
    }
}
