-- The Revenue database: its tables, and the functions that the table adapters call, each named
-- after its adapter and method. Dates are compared by day; flight times are text "HHmm".

create table Flight (
    FlightId serial primary key,
    FlightNo text not null default '',
    FlightDate date not null default '1900-01-01',
    Direction text not null default '', -- 'A' arrival, 'D' departure
    BaseStation text not null default '',
    ScheduledTime text not null default '',
    EstimatedTime text not null default '',
    ActualTime text not null default '',
    ChockTime text not null default '',
    CheckinClosedTime text not null default '',
    BoardingStart text not null default '',
    BoardingFinish text not null default '',
    CheckinCounter text not null default '',
    Route text not null default '',
    ACRegNo text not null default '',
    ACType text not null default '',
    ParkingBay text not null default '',
    Gate text not null default '',
    FlightNature text not null default '',
    FlightType text not null default '',
    Remarks text not null default '',
    Status text not null default ''
);

-- One billable record: an arrival and a departure flight linked. The columns up to IsFlight are
-- in the order of accflight_save's parameters.
create table AccFlight (
    AccFlightId serial primary key,
    ArrFlightId int, ArrFlightNo text, ArrFlightDate date, STA text, ETA text, ATA text, ChockOnTime text,
    ArrRoute text, ArrACRegNo text, ArrACType text, ArrParkingBay text, ArrGate text, ArrFlightNature text,
    ArrFlightType text, ArrRemarks text, ArrStatus text,
    DepFlightId int, DepFlightNo text, DepFlightDate date, STD text, ETD text, ATD text, ChockOffTime text,
    CIClosedTime text, BSD text, BFD text, DepRoute text, DepACRegNo text, DepACType text, DepParkingBay text,
    DepGate text, DepFlightNature text, DepFlightType text, DepRemarks text, DepStatus text,
    Route text, CheckStatus text, Remarks text, Status text, UserId text, UsedFor text, IsFlight boolean,
    GhldInvoiceId int, -- null until invoiced
    ExtraServiceStatus text not null default '',
    PushedBackTime timestamp,
    TowedTime timestamp
);

create table Service (
    ServiceId serial primary key,
    ServiceCode text not null unique,
    Name text not null,
    Kind text not null, -- "Basic Charge", "Service Charge", …
    Unit text not null  -- "Hour(s)", "Flight(s)", …
);

-- The services given to a record. The columns up to HasDetail are in the order of
-- accflightrevenue_addnew's parameters.
create table AccFlightRevenue (
    AccFlightRevenueId serial primary key,
    AccFlightId int not null references AccFlight on delete cascade,
    ServiceId int not null references Service,
    Quantity real, ServingTime text, FromTime timestamp, ToTime timestamp, FromTimeText text, ToTimeText text,
    Rate numeric, Amount numeric, VAT numeric, Currency text, Remarks text, Remarks2 text, AdviceNote text,
    ServicePriceId int, Capacity text, UserId text, ServingNo int, HasDetail boolean,
    TotalMinute int generated always as (floor(extract(epoch from ToTime - FromTime) / 60)) stored
);

create table AccFlightRevenueDetail (
    AccFlightRevenueDetailId serial primary key,
    AccFlightRevenueId int not null references AccFlightRevenue on delete cascade,
    ServingNo int, FromTime text, ToTime text, Quantity int, AdviceNote text, Remarks text, ServingTime text
);

create table Contract (
    ContractID serial primary key,
    Carrier text not null,
    FromDate date not null,
    ToDate date not null
);

-- A contract's terms for a service: the block length that further blocks are charged by (0 for
-- none) and the VAT percent.
create table ContractService (
    ContractId int not null references Contract,
    ServiceId int not null references Service,
    BlockMinute int not null default 0,
    VAT numeric not null default 0,
    primary key (ContractId, ServiceId)
);

create table ServicePrice (
    ServicePriceId serial primary key,
    ContractId int not null references Contract,
    ServiceId int not null references Service,
    Capacity text not null default '', -- the aircraft type, '' for any
    Price numeric not null,
    Currency text not null,
    SecondBlockCharge numeric not null default 0
);

create table GHLDInvoice (
    GHLDInvoiceId serial primary key,
    Carrier text not null,
    InvoiceType text not null,
    FlightType text not null,
    RouteType text not null, -- 'D', 'I' or 'A' for all
    FromDate date not null,
    ToDate date not null,
    Status text not null -- 'LK' when locked
);

create table ListCity (
    CityCode text primary key,
    RouteType text not null -- 'D' domestic, 'I' international
);

-- Flight
create function flight_getbykey(int) returns setof Flight language sql as $$
    select * from Flight where FlightId = $1 $$;

-- (flightNo, date, direction, baseStation)
create function flight_getbydetails(text, timestamp, text, text) returns setof Flight language sql as $$
    select * from Flight where FlightNo = $1 and FlightDate = $2::date and Direction = $3 and BaseStation = $4 $$;

-- AccFlight
create function accflight_getbykey(int) returns setof AccFlight language sql as $$
    select * from AccFlight where AccFlightId = $1 $$;

-- (arrFlightNo, arrFlightDate, depFlightNo, depFlightDate, usedFor)
create function accflight_getbydetail(text, timestamp, text, timestamp, text) returns setof AccFlight language sql as $$
    select * from AccFlight where ArrFlightNo = $1 and ArrFlightDate = $2::date and DepFlightNo = $3 and DepFlightDate = $4::date
        and UsedFor = $5 order by AccFlightId $$;

-- (arrFlightId, depFlightId, usedFor, mode): mode 0 the record holding both flights, 1 any record
-- holding either.
create function accflight_getbydetailid(int, int, text, int) returns setof AccFlight language sql as $$
    select * from AccFlight where UsedFor = $3 and case when $4 = 0 then ArrFlightId = $1 and DepFlightId = $2
        else ($1 <> 0 and ArrFlightId = $1) or ($2 <> 0 and DepFlightId = $2) end order by AccFlightId $$;

-- (date, baseStation, mode): the records with a flight at that base on that date; mode 1 only
-- those holding both an arrival and a departure.
create function accflight_getflightslinked(timestamp, text, int) returns setof AccFlight language sql as $$
    select * from AccFlight a where exists (select 1 from Flight f where f.FlightId in (a.ArrFlightId, a.DepFlightId)
        and f.FlightDate = $1::date and f.BaseStation = $2) and ($3 = 0 or (a.ArrFlightId <> 0 and a.DepFlightId <> 0))
        order by a.AccFlightId $$;

-- Inserts when the id is 0, else updates; the other parameters follow AccFlight's columns.
create function accflight_save(int, int, text, timestamp, text, text, text, text, text, text, text, text, text, text, text, text, text,
    int, text, timestamp, text, text, text, text, text, text, text, text, text, text, text, text, text, text, text, text,
    text, text, text, text, text, text, boolean) returns setof AccFlight language plpgsql as $$
declare id int := $1;
begin
    if id = 0 then
        insert into AccFlight values (default, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17,
            $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36,
            $37, $38, $39, $40, $41, $42, $43) returning AccFlightId into id;
    else
        update AccFlight set (ArrFlightId, ArrFlightNo, ArrFlightDate, STA, ETA, ATA, ChockOnTime, ArrRoute, ArrACRegNo, ArrACType,
            ArrParkingBay, ArrGate, ArrFlightNature, ArrFlightType, ArrRemarks, ArrStatus,
            DepFlightId, DepFlightNo, DepFlightDate, STD, ETD, ATD, ChockOffTime, CIClosedTime, BSD, BFD, DepRoute, DepACRegNo,
            DepACType, DepParkingBay, DepGate, DepFlightNature, DepFlightType, DepRemarks, DepStatus,
            Route, CheckStatus, Remarks, Status, UserId, UsedFor, IsFlight)
          = ($2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17,
            $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36,
            $37, $38, $39, $40, $41, $42, $43) where AccFlightId = id;
    end if;
    return query select * from AccFlight where AccFlightId = id;
end $$;

-- (chockOn, chockOff, pushedBackTime, towedTime, accFlightId)
create function accflight_updatechockpushtowtime(timestamp, timestamp, timestamp, timestamp, int) returns setof AccFlight language sql as $$
    update AccFlight set ChockOnTime = to_char($1, 'HH24MI'), ChockOffTime = to_char($2, 'HH24MI'), PushedBackTime = $3, TowedTime = $4
        where AccFlightId = $5 returning * $$;

create function accflight_updateextraservicestatus(int, text) returns setof AccFlight language sql as $$
    update AccFlight set ExtraServiceStatus = $2 where AccFlightId = $1 returning * $$;

-- (accFlightId, arrParkingBay, depParkingBay)
create function accflight_updateparkingbay(int, text, text) returns setof AccFlight language sql as $$
    update AccFlight set ArrParkingBay = $2, DepParkingBay = $3 where AccFlightId = $1 returning * $$;

-- Deletes the record and, through the references, its service lines and their details.
create function accflight_deleteaccflight(int) returns void language sql as $$
    delete from AccFlight where AccFlightId = $1 $$;

-- AccFlightRevenue
-- (accFlightId, serviceKind, serviceId as text, '' for any service)
create function accflightrevenue_getbyaccflightid(int, text, text) returns setof AccFlightRevenue language sql as $$
    select r.* from AccFlightRevenue r join Service s on s.ServiceId = r.ServiceId
        where r.AccFlightId = $1 and s.Kind = $2 and ($3 = '' or r.ServiceId = $3::int) order by r.AccFlightRevenueId $$;

-- (accFlightId, serviceId, servingNo)
create function accflightrevenue_getbydetail(int, int, int) returns setof AccFlightRevenue language sql as $$
    select * from AccFlightRevenue where AccFlightId = $1 and ServiceId = $2 and ServingNo = $3 $$;

-- The parameters follow AccFlightRevenue's columns.
create function accflightrevenue_addnew(int, int, real, text, timestamp, timestamp, text, text, numeric, numeric, numeric, text, text, text, text,
    int, text, text, int, boolean) returns setof AccFlightRevenue language sql as $$
    insert into AccFlightRevenue values (default, $1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20)
        returning * $$;

-- (accFlightRevenueId, then the parameters of accflightrevenue_addnew)
create function accflightrevenue_updateaccflightrevenue(int, int, int, real, text, timestamp, timestamp, text, text, numeric, numeric, numeric, text,
    text, text, text, int, text, text, int, boolean) returns setof AccFlightRevenue language sql as $$
    update AccFlightRevenue set (AccFlightId, ServiceId, Quantity, ServingTime, FromTime, ToTime, FromTimeText, ToTimeText, Rate, Amount, VAT,
        Currency, Remarks, Remarks2, AdviceNote, ServicePriceId, Capacity, UserId, ServingNo, HasDetail)
      = ($2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21) where AccFlightRevenueId = $1 returning * $$;

-- (accFlightRevenueId, rate, amount, vat, currency, remarks, servicePriceId, capacity, userId)
create function accflightrevenue_updateamount(int, numeric, numeric, numeric, text, text, int, text, text) returns setof AccFlightRevenue language sql as $$
    update AccFlightRevenue set (Rate, Amount, VAT, Currency, Remarks, ServicePriceId, Capacity, UserId) = ($2, $3, $4, $5, $6, $7, $8, $9)
        where AccFlightRevenueId = $1 returning * $$;

create function accflightrevenue_deletebyaccflightid(int) returns void language sql as $$
    delete from AccFlightRevenue where AccFlightId = $1 $$;

-- AccFlightRevenueDetail: (accFlightRevenueId, servingNo, from, to, quantity, adviceNote, remarks, servingTime)
create function accflightrevenuedetail_addnew(int, int, text, text, int, text, text, text) returns setof AccFlightRevenueDetail language sql as $$
    insert into AccFlightRevenueDetail values (default, $1, $2, $3, $4, $5, $6, $7, $8) returning * $$;

-- Service
create function service_getbykey(int) returns setof Service language sql as $$
    select * from Service where ServiceId = $1 $$;

create function service_getbyservicecode(text) returns setof Service language sql as $$
    select * from Service where ServiceCode = $1 $$;

-- (kind, accFlightId, mode): the services of that kind beside the record's lines for them; mode 0
-- every service of the kind, 1 only those that the record has.
create function sel_serviceandaccflightrevenue(text, int, int) returns table (ServiceId int, ServiceCode text, Name text, Kind text, Unit text,
    AccFlightRevenueId int, ServingNo int, Quantity real, TotalMinute int, Rate numeric, Amount numeric, VAT numeric, Currency text, Remarks text)
    language sql as $$
    select s.ServiceId, s.ServiceCode, s.Name, s.Kind, s.Unit, r.AccFlightRevenueId, r.ServingNo, r.Quantity, r.TotalMinute, r.Rate, r.Amount,
        r.VAT, r.Currency, r.Remarks
    from Service s left join AccFlightRevenue r on r.ServiceId = s.ServiceId and r.AccFlightId = $2
    where s.Kind = $1 and ($3 = 0 or r.AccFlightRevenueId is not null) order by s.ServiceId, r.ServingNo $$;

-- Contracts and pricing
-- (carrier, date): the carrier's contracts in force on that date.
create function contract_getbycarrier(text, timestamp) returns setof Contract language sql as $$
    select * from Contract where Carrier = $1 and $2::date between FromDate and ToDate order by ContractID $$;

-- (contractId, serviceId)
create function contractservice_getbydetail(int, int) returns setof ContractService language sql as $$
    select * from ContractService where ContractId = $1 and ServiceId = $2 $$;

-- (accFlightId, serviceId, contractId): the price for the record's aircraft type before the one for any.
create function serviceprice_getserviceprice(int, int, int) returns setof ServicePrice language sql as $$
    select p.* from ServicePrice p join AccFlight a on p.Capacity in ('', a.ArrACType, a.DepACType)
        where a.AccFlightId = $1 and p.ServiceId = $2 and p.ContractId = $3 order by p.Capacity = '' $$;

-- (accFlightId, contractId, serviceId, quantity, totalMinute, rate, secondBlockCharge): amount =
-- quantity × rate, plus secondBlockCharge for each further block begun once totalMinute runs past
-- the first block of the terms; vat = amount × the terms' VAT percent. Both are null when the
-- contract has no terms for the service.
create function accflightrevenue_calculateextraservicecharge(int, int, int, real, int, numeric, numeric, out Amount numeric, out VAT numeric)
    language sql as $$
    select t.Amount, t.Amount * c.VAT / 100 from ContractService c,
        lateral (select $4::numeric * $6 + case when c.BlockMinute > 0 and $5 > c.BlockMinute
            then ceil(($5 - c.BlockMinute)::numeric / c.BlockMinute) * $7 else 0 end as Amount) t
    where c.ContractId = $2 and c.ServiceId = $3 $$;

-- (carrier, date, invoiceType, flightType, routeType, mode): 1 when a locked invoice of that
-- carrier and type covers the date, else 0; mode 1 only one of that flight type and route type,
-- where 'A' on either side matches every route type.
create function ghldinvoice_checkcarrierinvoiceislocked(text, timestamp, text, text, text, int) returns integer language sql as $$
    select case when exists (select 1 from GHLDInvoice where Carrier = $1 and InvoiceType = $3 and Status = 'LK'
        and $2::date between FromDate and ToDate and ($6 = 0 or (FlightType = $4 and (RouteType = $5 or 'A' in (RouteType, $5)))))
        then 1 else 0 end $$;

-- (route "HAN-SGN-BKK"): 'I' when any city of the route is international, else 'D'; no row when
-- none of its cities is known.
create function sel_listcityroutetype(text) returns table (RouteType text) language sql as $$
    select case when bool_or(RouteType = 'I') then 'I' else 'D' end from ListCity
        where CityCode = any(string_to_array($1, '-')) having count(*) > 0 $$;
