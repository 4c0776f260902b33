-- Sample data: flights at the base station SGN on 2026-12-01, services, a contract, cities and invoices.
insert into Flight (FlightNo, FlightDate, Direction, BaseStation, ScheduledTime, EstimatedTime, ActualTime, ChockTime, CheckinClosedTime,
    BoardingStart, BoardingFinish, CheckinCounter, Route, ACRegNo, ACType, ParkingBay, Gate, FlightNature, FlightType, Remarks, Status) values
    ('VN210', '2026-12-01', 'A', 'SGN', '0930', '0935', '0940', '0945', '', '', '', '', 'HAN-SGN', 'VN-A321', 'A321', '12', '5', 'PAX', 'SCH', 'on time', 'OK'),
    ('VN211', '2026-12-01', 'D', 'SGN', '1100', '1105', '1110', '1100', '1020', '1030', '1050', 'C1-C4', 'SGN-BKK', 'VN-A321', 'A321', '14', '6', 'PAX', 'SCH', '', 'OK'),
    ('SQ180', '2026-12-01', 'A', 'SGN', '1200', '1200', '1158', '0000', '', '', '', '', 'SIN-SGN', '9V-SMA', 'A350', '3', '1', 'PAX', 'SCH', '', 'OK'),
    ('SQ181', '2026-12-01', 'D', 'SGN', '1330', '1330', '1335', '', '1250', '1300', '1320', 'D1-D2', 'SGN-SIN', '9V-SMA', 'A350', '3', '1', 'PAX', 'SCH', '', 'OK');

insert into Service (ServiceCode, Name, Kind, Unit) values
    ('BASIC', 'Basic ground handling', 'Basic Charge', 'Flight(s)'),
    ('GPU', 'Ground power unit', 'Service Charge', 'Hour(s)'),
    ('WCH', 'Wheelchair', 'Service Charge', 'Pax(s)');

-- VN's contract for 2026: ground power billed by the hour in blocks of 60 minutes, with a price
-- for the A321 and one for any aircraft type; wheelchairs at one price; no terms for BASIC.
insert into Contract (Carrier, FromDate, ToDate) values ('VN', '2026-01-01', '2026-12-31');
insert into ContractService (ContractId, ServiceId, BlockMinute, VAT)
    select ContractID, ServiceId, case ServiceCode when 'GPU' then 60 else 0 end, 10 from Contract, Service where ServiceCode in ('GPU', 'WCH');
insert into ServicePrice (ContractId, ServiceId, Capacity, Price, Currency, SecondBlockCharge)
    select ContractID, ServiceId, Capacity, Price, 'USD', Charge from Contract, Service,
        (values ('GPU', 'A321', 50, 40), ('GPU', '', 45, 35), ('WCH', '', 10, 0), ('BASIC', '', 300, 0)) v (Code, Capacity, Price, Charge)
    where ServiceCode = Code;

insert into ListCity (CityCode, RouteType) values ('HAN', 'D'), ('SGN', 'D'), ('DAD', 'D'), ('BKK', 'I'), ('SIN', 'I');

-- VN's domestic scheduled-flight invoice for November 2026 is locked; December's is open.
insert into GHLDInvoice (Carrier, InvoiceType, FlightType, RouteType, FromDate, ToDate, Status) values
    ('VN', 'GHLD Invoice', 'SCH', 'D', '2026-11-01', '2026-11-30', 'LK'),
    ('VN', 'GHLD Invoice', 'SCH', 'D', '2026-12-01', '2026-12-31', 'OK');
